// Stand-in for the game engine (Unity): camera projection, renderers, animator, particles, text meshes,
// immediate-mode GUI and gizmos. Nothing is drawn; what would be seen is computed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PlayerLoop;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c && c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        private float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        /// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeight(local.z);
            float x = (local.x / (halfHeight * aspect) + 1) / 2 * pixelWidth;
            float y = (local.y / halfHeight + 1) / 2 * pixelHeight;
            return new Vector3(x, y, local.z);
        }

        /// <summary>The screen point at depth z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            var local = new Vector3((position.x / pixelWidth * 2 - 1) * halfHeight * aspect, (position.y / pixelHeight * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
            }
            Vector3 through = ScreenToWorldPoint(new Vector3(position.x, position.y, 1));
            return new Ray(transform.position, through - transform.position);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>A unit box at the object, scaled with it.</summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);

        /// <summary>Enabled, active, in front of the main camera and on screen.</summary>
        public bool isVisible
        {
            get
            {
                var camera = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || camera == null) return false;
                Vector3 point = camera.WorldToScreenPoint(transform.position);
                return point.z > 0 && point.x >= 0 && point.x <= camera.pixelWidth && point.y >= 0 && point.y <= camera.pixelHeight;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    /// <summary>Keeps the trigger that was set last.</summary>
    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name) => lastTrigger = name;
    }

    /// <summary>Keeps whether it was played.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>
    /// Immediate-mode GUI: the host types into a text field (by its order in OnGUI) or presses a button
    /// (by its label) for the next OnGUI pass.
    /// </summary>
    public static class GUI
    {
        private static readonly Dictionary<int, string> Typed = new Dictionary<int, string>();
        private static string _pressed;
        private static int _fieldIndex;
        private static bool _used;

        public static void Type(int fieldIndex, string text) => Typed[fieldIndex] = text;

        public static void Press(string label) => _pressed = label;

        public static string TextField(Rect position, string text, int maxLength)
        {
            _used = true;
            if (Typed.TryGetValue(_fieldIndex++, out var typed)) text = typed;
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        public static bool Button(Rect position, string text)
        {
            _used = true;
            return text == _pressed;
        }

        internal static void EndFrame()
        {
            if (!_used) return;
            _used = false;
            Typed.Clear();
            _pressed = null;
            _fieldIndex = 0;
        }
    }

    /// <summary>Draws nothing: there is no scene view.</summary>
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
