/*
 * Small shared helpers: an enum parse that does not throw, prefab instantiation by resource name
 * with an optional object name, and a comparer that orders objects by world x.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welnora.Core.Utils
{
    public static class Util
    {
        public static bool TryParseEnum<T>(string enumStringValue, out T t)
        {
            var type = typeof(T);
            // Only a string that matches a defined name exactly passes this check; anything else
            // yields default(T) and false.
            if (!Enum.IsDefined(type, enumStringValue))
            {
                t = default(T);
                return false;
            }
            t = (T)Enum.Parse(typeof(T), enumStringValue, true);
            return true;
        }

        public static Element Create<Element>(string prefabName, string name = null)
            where Element : Component
        {
            return Create(prefabName, name).GetComponent<Element>();
        }

        public static GameObject Create(string prefabName, string name = null)
        {
            var asset = ResourceManager.instance.LoadResource(prefabName);
            var obj = MonoBehaviour.Instantiate(asset) as GameObject;
            // The as cast yields null when the loaded asset is not a GameObject, and that case is
            // reported by throwing here.
            if (obj == null)
            {
                throw new UnityException("The resource '" + prefabName +
                    "' is not a GameObject");
            }
            // Without a name, the instance takes the prefab name instead of Unity's clone name.
            obj.name = name != null ? name : prefabName;
            return obj;
        }

        public class CompareX : IComparer<GameObject>
        {
            /// <summary>
            /// Orders by ascending x, e.g. for List.Sort; the final return covers NaN positions,
            /// which compare as equal.
            /// </summary>
            public int Compare(GameObject one, GameObject two)
            {
                if (one.transform.position.x > two.transform.position.x)
                    return 1;
                else if (one.transform.position.x == two.transform.position.x)
                    return 0;
                else if (one.transform.position.x < two.transform.position.x)
                    return -1;

                return 0;
            }
        }
    }
}
