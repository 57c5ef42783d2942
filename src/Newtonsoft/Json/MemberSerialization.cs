namespace Newtonsoft.Json
{
    /// <summary>
    /// No explicit values, so OptOut is 0 and is the default; reordering the members changes their
    /// numbers.
    /// </summary>
    public enum MemberSerialization
    {
        /// <summary>
        /// All public members are serialized by default. Members can be excluded using <see cref="JsonIgnoreAttribute"/> or <see cref="NonSerializedAttribute"/>.
        /// This is the default member serialization mode.
        /// </summary>
        OptOut,

        /// <summary>
        /// Only members must be marked with <see cref="JsonPropertyAttribute"/> are serialized.
        /// This member serialization mode can also be set by marking the class with <see cref="JsonObjectAttribute"/>.
        /// </summary>
        OptIn
    }
}
