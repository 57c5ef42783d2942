using System;

namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies for which structures object references are kept.
    /// </summary>
    [Flags]
    public enum PreserveReferencesHandling
    {
        /// <summary>
        /// References are not kept.
        /// </summary>
        None = 0,

        /// <summary>
        /// References are kept for objects.
        /// </summary>
        Objects = 1,

        /// <summary>
        /// References are kept for arrays.
        /// </summary>
        Arrays = 2,

        /// <summary>
        /// References are kept for objects and arrays.
        /// </summary>
        All = Objects | Arrays
    }
}
