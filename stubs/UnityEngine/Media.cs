// Stand-in for the game engine, not the engine itself: textures, sprites, renderers, UI images and
// texts, and sound. Nothing is drawn or heard; each sound that starts prints "sound NAME".
using System;
using System.Linq;

namespace UnityEngine
{
    public enum SpriteMeshType { FullRect, Tight }
    public enum TextureFormat { RGBA32 = 4 }

    public sealed class Texture2D : Object
    {
        private Color32[] itsPixels;

        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
            itsPixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() => (Color32[])itsPixels.Clone();
        public void SetPixels32(Color32[] colors) => itsPixels = (Color32[])colors.Clone();
        /// <summary>
        /// Apply does nothing here; in Unity it uploads pixel changes to the GPU, while this stub
        /// keeps the pixels only in its array.
        /// </summary>
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// Only the texture and rect are kept; the pivot, pixels per unit, extrude, mesh type and
        /// border are ignored, unlike Unity.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0,
                                    SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default) =>
            new Sprite { texture = texture, rect = rect };
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
    }

    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => samples / (float)frequency;

        /// <summary>
        /// The channel count and stream flag are ignored here.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        private bool itsPlaying;
        private float itsStartTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;

        /// <summary>A clip that does not loop stops by itself after its length.</summary>
        public bool isPlaying => itsPlaying && clip && (loop || Time.time < itsStartTime + clip.length);

        public int timeSamples => isPlaying ? (int)((Time.time - itsStartTime) * clip.frequency) % clip.samples : 0;

        public void Play()
        {
            if (!clip) return;
            itsPlaying = true;
            itsStartTime = Time.time;
            Console.WriteLine("sound " + clip.name);
        }

        public void Stop() => itsPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip) Console.WriteLine("sound " + clip.name);
        }

        private void OnEnable()
        {
            if (playOnAwake) Play();
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
