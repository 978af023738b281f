// A stand-in for the Unity engine: renderers, meshes and audio; nothing is drawn and no sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) => colors[name];
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    // A blank placeholder: no sound data.
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        AudioClip _clip;
        public float time, volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        // A new clip plays from its start.
        public AudioClip clip { get => _clip; set { _clip = value; time = 0; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // A blank placeholder: no image data.
    public class Sprite : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    // A blank placeholder: nothing is drawn.
    public class Image : Component
    {
    }
}
