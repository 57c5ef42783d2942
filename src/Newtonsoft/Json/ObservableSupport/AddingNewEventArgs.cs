using System;
using System.ComponentModel;

namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Delegate type for <see cref="IBindingList.AddingNew" />
    /// events.
    /// </summary>
    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
