namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies which constructor is used when an object is created during deserialization.
    /// </summary>
    public enum ConstructorHandling
    {
        /// <summary>
        /// Only a public default constructor is used.
        /// </summary>
        Default = 0,

        /// <summary>
        /// A non-public default constructor may be used as well.
        /// </summary>
        AllowNonPublicDefaultConstructor = 1
    }
}
