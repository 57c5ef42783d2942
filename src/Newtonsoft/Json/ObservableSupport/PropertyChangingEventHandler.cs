using System.ComponentModel;

namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Notifies clients that a property value is changing.
    /// </summary>
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
