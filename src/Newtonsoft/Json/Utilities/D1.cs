namespace Newtonsoft.Json.Utilities
{
    /// <summary>
    /// Delegate with zero arguments.
    /// </summary>
    public delegate object D1();
}
