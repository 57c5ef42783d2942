namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies what happens when JSON contains a member the target type does not have.
    /// </summary>
    public enum MissingMemberHandling
    {
        /// <summary>
        /// The missing member is skipped.
        /// </summary>
        Ignore = 0,

        /// <summary>
        /// The missing member causes an error.
        /// </summary>
        Error = 1
    }
}
