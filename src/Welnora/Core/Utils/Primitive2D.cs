/*
 * A base component that exposes a GameObject's hierarchy, sizes and transform values as short
 * properties, delegating to the GOExtensions helpers. Position setters change only the named axes
 * and keep the rest, so 2D code can move objects without disturbing depth or other scale axes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welnora.Core.Utils
{
    public class Primitive2D : MonoBehaviour
    {
        public GameObject getChild(string name)
        {
            return gameObject.GetChild(name);
        }

        public Element getChild<Element>(string name) where Element : UnityEngine.Component
        {
            return gameObject.GetChild<Element>(name);
        }

        public void addChild(GameObject child, bool preserveWorldPosition = false)
        {
            gameObject.AddChild(child, preserveWorldPosition);
        }

        public void addChild(Primitive2D child, bool preserveWorldPosition = false)
        {
            addChild(child.gameObject, preserveWorldPosition);
        }

        public void addChildren(List<GameObject> children, bool preserveWorldPosition = false)
        {
            gameObject.AddChildren(children, preserveWorldPosition);
        }

        public void addChildren(List<Primitive2D> children, bool preserveWorldPosition = false)
        {
            children.ForEach((child) => { addChild(child, preserveWorldPosition); });
        }

        public GameObject parent
        {
            get
            {
                // Throws on a root object, because it uses GetParent.
                return gameObject.GetParent();
            }
        }

        public Element clone<Element>() where Element : UnityEngine.Component
        {
            // Clones the whole GameObject in place under the same parent, then returns the clone's
            // Element component, or null if it has none.
            return gameObject.Clone<Element>();
        }

        public virtual Vector2 size
        {
            get
            {
                // The BoxCollider2D size scaled by the local scale. It throws if the object has no
                // BoxCollider2D, and subclasses may override it.
                return gameObject.GetBoxSize();
            }
        }

        public virtual Bounds bounds
        {
            get
            {
                // World-space bounds covering this object's renderers and those of all its
                // descendants.
                return gameObject.GetRenderBounds();
            }
        }

        public float width
        {
            get
            {
                // Recomputes size on each read, so it needs a BoxCollider2D each time.
                return size.x;
            }

        }

        public float height
        {
            get
            {
                return size.y;
            }
        }

        public Vector2 position
        {
            set
            {
                // Sets the local x and y while keeping the local z, so depth ordering is
                // preserved.
                transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
            }
            get
            {
                return transform.localPosition;
            }
        }

        public Vector2 GlobalPosition
        {
            set
            {
                // World-space counterpart of position, which also preserves the world z.
                transform.position = new Vector3(value.x, value.y, transform.position.z);
            }
            get
            {
                return transform.position;
            }
        }

        public float x
        {
            set
            {
                // Routed through position, so only x changes and local z is kept.
                position = new Vector2(value, transform.localPosition.y);
            }
            get
            {
                return transform.localPosition.x;
            }
        }

        public float y
        {
            set
            {
                // Only y changes; local x and z are kept.
                position = new Vector2(transform.localPosition.x, value);
            }
            get
            {
                return transform.localPosition.y;
            }
        }

        public float z
        {
            set
            {
                // Local depth only; local x and y are kept.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value);
            }
            get
            {
                return transform.localPosition.z;
            }
        }

        /// <summary>
        /// Z is world depth, while z is local depth.
        /// </summary>
        public float Z
        {
            set
            {
                // Sets the world z while keeping the world x and y.
                transform.position = new Vector3(transform.position.x, transform.position.y, value);
            }
            get
            {
                return transform.position.z;
            }
        }

        public float ScaleX
        {
            set
            {
                // Changes only the x scale, keeping y and z.
                transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
            }
            get
            {
                return transform.localScale.x;
            }
        }

        public float ScaleY
        {
            set
            {
                // Changes only the y scale, keeping x and z.
                transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z);
            }
            get
            {
                return transform.localScale.y;
            }
        }
    }
}
