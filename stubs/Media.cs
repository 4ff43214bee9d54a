// Stand-in for what Unity's renderer, animation, sound and immediate-mode GUI would do
// (UnityEngine): nothing is drawn or heard, what the scripts ask for is recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize;
        public int maxParticles;
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length = 1;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>The clips played, in order.</summary>
        public readonly List<string> played = new List<string>();

        public AnimationState this[string clip]
        {
            get
            {
                // A clip never asked for gets a fresh state here (speed 1, length 1), unlike
                // Unity, whose indexer gives null for a clip the Animation does not have.
                if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
                return states[clip];
            }
        }

        public void Play(string clip) { played.Add(clip); }
    }

    public class Material : Object
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>The clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public enum TextAnchor { UpperCenter }

    public enum FontStyle { Normal, BoldAndItalic }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The last label drawn, and its style.</summary>
        public static string lastLabel;
        public static GUIStyle lastStyle;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            lastLabel = text;
            lastStyle = style;
        }
    }
}
