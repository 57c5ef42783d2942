/*
 * Extension helpers that let GameObjects and Transforms be used like a scene tree: they look up
 * parents and children by name, reparent, clone an object in place, and measure collider, sprite
 * and whole-hierarchy render sizes. Primitive2D forwards most of its tree and size members to
 * these methods.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welnora.Core.Utils
{
	public static class GOExtensions 
	{
		/// <summary>
		/// Builds a slash-separated path by recursing up to the root. For example, a "Btn" under
		/// "Panel" under the root "Canvas" gives "Canvas/Panel/Btn".
		/// </summary>
		static string FullPath(this GameObject go)
		{
			return go.transform.parent == null ? go.name : go.transform.parent.gameObject.FullPath() + "/" + go.name;
		}
		
		/// <summary>
		/// The object must have a parent. On a root object, transform.parent is null, and reading
		/// .gameObject from it throws.
		/// </summary>
		public static GameObject GetParent(this GameObject gameObject)
		{
			return gameObject.transform.parent.gameObject;
		}
		
		public static Element GetChild<Element>(this GameObject parent, string name) where Element : UnityEngine.Component
		{
			GameObject child = parent.GetChild(name);
			// Returns null either when no child matches or when the child lacks an Element
			// component.
			return child ? child.GetComponent<Element>():null;
		}
		
		public static GameObject GetChild(this GameObject parent, string name)
		{
			// Transform.Find searches direct children only, though a slash path such as "A/B" can
			// reach deeper. The Transform's implicit bool conversion turns a missing child into
			// null.
			Transform child = parent.transform.Find(name);
			return child ? child.gameObject:null;
		}
		
		public static void AddChildren(this GameObject parent, List<GameObject> children, bool preserveWorldPosition = false)
		{
			foreach (GameObject child in children)
			{
				parent.AddChild(child, preserveWorldPosition);
			}
		}
		
		public static void AddChild(this UnityEngine.Transform parent, UnityEngine.Transform child, bool preserveWorldPosition = false)
		{
			// With preserveWorldPosition false, the child keeps its local position, rotation and
			// scale under the new parent and may therefore move in world space.
			child.SetParent(parent, preserveWorldPosition);
		}
		
		public static void AddChild(this GameObject parent, GameObject child, bool preserveWorldPosition = false)
		{
			parent.transform.AddChild(child.transform, preserveWorldPosition);
		}
		
		public static GameObject Clone(this GameObject gameObject)
		{
			GameObject clone = GameObject.Instantiate(gameObject);
			// Instantiate appends "(Clone)" to the name, so the original name is restored here.
			clone.name = gameObject.name;
			
			// The clone is placed under the same parent, so the source must not be a root object.
			// The local transform is then copied to match the source exactly within that parent.
			gameObject.GetParent().AddChild(clone, true);
			clone.transform.localPosition = gameObject.transform.localPosition;
			clone.transform.localScale = gameObject.transform.localScale;
			clone.transform.localRotation = gameObject.transform.localRotation;
			
			return clone;
		}
		
		public static Element Clone<Element>(this GameObject gameObject) where Element : UnityEngine.Component
		{
			return gameObject.Clone().GetComponent<Element>();
		}
		
		public static Vector2 GetBoxSize(this GameObject gameObject)
		{
			var boxCollider = gameObject.GetComponent<BoxCollider2D>();
			if (boxCollider == null)
			{
				throw new System.Exception("Missing BoxCollider2D component");
			}
			Vector2 size = boxCollider.size;
			// Only the object's own localScale is applied, not the scale of its parents. Example:
			// a size of (1,2) with localScale (2,3) gives (2,6).
			size.Scale(gameObject.transform.localScale);
			return size;
		}
		
		public static Vector2 GetRenderSize(this GameObject gameObject)
		{
			var renderer = gameObject.GetComponent<SpriteRenderer>();
			if (renderer == null)
			{
				throw new System.Exception("Missing SpriteRenderer component");
			}
			// Renderer bounds are in world space, so this size already includes every scale in the
			// hierarchy.
			Vector2 size = renderer.bounds.size;
			return size;
		}
		
		public static Bounds GetRenderBounds(this GameObject gameObject)
		{
			// An object without a Renderer adds a zero-size box at its own position. Encapsulating
			// that box still stretches the result to include the object's pivot.
			Bounds bounds = gameObject.GetComponent<Renderer>() != null ? gameObject.GetComponent<Renderer>().bounds : new Bounds(gameObject.transform.position, Vector3.zero);
			
			foreach (Transform child in gameObject.transform)
			{
				// Recurses depth-first, so the result covers every renderer in the subtree.
				bounds.Encapsulate(child.gameObject.GetRenderBounds());
			}
			
			return bounds;
		}
		
		public static List<Transform> GetChildList(this Transform parent)
		{
			// Copies only direct children, so the list stays valid if the hierarchy is changed
			// while it is being iterated.
			List<Transform> list = new List<Transform>();
			
			foreach (Transform child in parent)
			{
				list.Add(child);
			}
			
			return list;
		}
	}
}
