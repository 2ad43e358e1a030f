// Stand-in for the Unity engine's 2D rendering (UnityEngine): nothing is drawn; sprites, cameras and
// textures keep only what the game's scripts set and read.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    /// <summary>The engine sends OnMouse events only to objects with an enabled Collider2D.</summary>
    public class Collider2D : Behaviour
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    /// <summary>Not the transform itself, as in the engine: a component that holds the UI size.</summary>
    public class RectTransform : Component
    {
        public Rect rect;
    }

    /// <summary>An orthographic camera of size 5: the screen's height spans ten world units.</summary>
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 _position)
        {
            float unitsPerPixel = 10f / pixelHeight;
            return transform.position + new Vector3((_position.x - pixelWidth / 2f) * unitsPerPixel, (_position.y - pixelHeight / 2f) * unitsPerPixel, _position.z);
        }

        public void Render()
        {
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int _width, int _height, int _depth)
        {
        }
    }

    public class Texture2D : Texture
    {
        /// <summary>A blank 1x1 PNG: the picture that this engine, which draws nothing, makes.</summary>
        internal static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain)
        {
        }

        public void ReadPixels(Rect _source, int _destX, int _destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            return blankPng;
        }
    }
}
