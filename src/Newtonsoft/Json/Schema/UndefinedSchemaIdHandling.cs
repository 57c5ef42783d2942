using System;

namespace Newtonsoft.Json.Schema
{
    /// <summary>
    /// Specify what happens when a JSON schema is input without an explicitly defined id.
    /// </summary>
    public enum UndefinedSchemaIdHandling
    {
        /// <summary>
        /// Do not infer an id. Resolving externally referenced schemas will not be possible without an id.
        /// </summary>
        None = 0,

        /// <summary>
        /// Infer the schema id from the <see cref="Type.FullName"/> of the type being deserialized to.
        /// This can be useful when generating schemas for .NET types.
        /// </summary>
        UseTypeName,

        /// <summary>
        /// Infer the schema id from the <see cref="Type.AssemblyQualifiedName"/> of the type being deserialized to.
        /// This can be useful when generating schemas for .NET types.
        /// </summary>
        UseAssemblyQualifiedName
    }
}
