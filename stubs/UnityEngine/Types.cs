// Stand-in for the Unity engine, not the engine: values, plain components and helpers that src/
// calls. Nothing is rendered, no input is read and no collision is computed.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Gives the engine's value types and components as bare fields; the only computing here is
    /// vector arithmetic, SpriteRenderer.bounds, Random.Range and Debug.Log writing to the console.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unlike Unity's, this Quaternion holds no x, y, z or w, so identity is an empty value.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds
    {
        /// <summary>
        /// Unity's Bounds also has a center, extents, min and max; this one keeps only size.
        /// </summary>
        public Vector3 size;
    }

    /// <summary>Blank placeholder art: whoever makes one sets its size (stand-in only).</summary>
    public class Sprite : Object
    {
        public Vector2 size;
    }

    public abstract class Renderer : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        /// <summary>The sprite's size times the object's localScale.</summary>
        public override Bounds bounds => new Bounds { size = new Vector3(sprite.size.x * transform.localScale.x, sprite.size.y * transform.localScale.y, 0) };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public enum RenderMode { ScreenSpaceOverlay }

    public class Canvas : Component
    {
        public RenderMode renderMode;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    /// <summary>Draws nothing: no renderer is rebuilt.</summary>
    public class Graphic : MonoBehaviour
    {
        protected virtual void Start() { }

        public virtual void SetMaterialDirty() { }

        protected virtual void UpdateGeometry() { }
    }

    public class Image : Graphic { }

    public class Text : Graphic { }

    public class CanvasScaler : Component
    {
        public enum ScaleMode { ScaleWithScreenSize }

        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution;
    }

    public class GraphicRaycaster : Component { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component { }

    public class StandaloneInputModule : Component { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Empty: the G_ files name this namespace and call nothing in it.</summary>
    public static class SceneManager { }
}
