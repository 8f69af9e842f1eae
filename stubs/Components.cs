// Stand-in for the Unity engine's built-in components and assets: Camera, GUITexture, GUIText,
// AudioSource, Animation, ParticleSystem, Light, LensFlare, Renderer, Collider, Material and
// Texture. They hold the state the scripts set and read back; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.owner.activeInHierarchy && c.CompareTag("MainCamera"));
        public static Camera mainCamera => main;

        float Scale => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float Aspect => (float)Screen.width / Screen.height;

        /// <summary>A perspective projection from the camera's transform: x and y in pixels, z the
        /// depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.InverseTransformPoint(world);
            float w = Screen.width / 2f, h = Screen.height / 2f;
            return new Vector3(w + p.x / (p.z * Scale * Aspect) * w, h + p.y / (p.z * Scale) * h, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float w = Screen.width / 2f, h = Screen.height / 2f;
            var p = new Vector3((screen.x - w) / w * screen.z * Scale * Aspect, (screen.y - h) / h * screen.z * Scale, screen.z);
            return transform.TransformPoint(p);
        }
    }

    public class GUIElement : Behaviour
    {
        public virtual bool HitTest(Vector3 screenPosition) => false;
    }

    public sealed class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        /// <summary>The point lies in pixelInset moved by the transform's position times the
        /// screen size, so a texture parked at x 2 is off screen.</summary>
        public override bool HitTest(Vector3 screenPosition)
        {
            Rect r = pixelInset;
            r.x += transform.position.x * Screen.width;
            r.y += transform.position.y * Screen.height;
            return r.Contains(screenPosition);
        }
    }

    public sealed class GUIText : GUIElement
    {
        public string text = "";
        public Vector2 pixelOffset;
        public int fontSize;
    }

    public sealed class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>How many times Play was called.</summary>
        public int plays;
        public void Play() { isPlaying = true; plays++; }
        public void Stop() => isPlaying = false;
    }

    public sealed class Animation : Behaviour
    {
        /// <summary>The clips played, in order.</summary>
        public readonly List<string> played = new List<string>();
        public bool Play(string clip) { played.Add(clip); return true; }
    }

    public sealed class ParticleSystem : Component
    {
        public float emissionRate;
    }

    public sealed class Light : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public sealed class LensFlare : Behaviour { }

    public class Renderer : Component
    {
        /// <summary>True unless the host says the object is off every camera.</summary>
        public bool isVisible = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name = "Material") { this.name = name; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : new Color(1, 1, 1);
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { name = ""; }
    }
}
