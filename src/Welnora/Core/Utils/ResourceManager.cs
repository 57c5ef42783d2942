using UnityEngine;

namespace Welnora.Core.Utils
{
    /// <summary>
    /// Loads assets from the engine's Resources by path.
    /// </summary>
    public class ResourceManager
    {
        public static readonly ResourceManager instance = new ResourceManager();

        /// <summary>
        /// Null when nothing is found under the path.
        /// </summary>
        public Object LoadResource(string path)
        {
            return Resources.Load(path);
        }
    }
}
