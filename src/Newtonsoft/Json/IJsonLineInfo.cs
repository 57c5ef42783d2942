namespace Newtonsoft.Json
{
    /// <summary>
    /// An interface implemented by a <see cref="JsonReader" /> if it provides line information from a JSON content.
    /// </summary>
    public interface IJsonLineInfo
    {
        /// <summary>
        /// Callers check this before relying on LineNumber and LinePosition.
        /// </summary>
        bool HasLineInfo();
        int LineNumber { get; }
        int LinePosition { get; }
    }
}
