// Stand-in for the Unity engine (not Unity's code): animation, audio, cameras, gizmos and textures,
// kept as plain state that the start's `show` prints. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationState
    {
        public float speed = 1;
    }

    public sealed class Animation : Behaviour
    {
        /// <summary>The clip that Play() plays.</summary>
        public string clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The clip playing, or null.</summary>
        public string playingClip { get; private set; }
        public bool isPlaying { get { return playingClip != null; } }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play() { return Play(clip); }
        public bool Play(string animation)
        {
            if (animation == null) return false;
            playingClip = animation;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { playingClip = null; }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public sealed class Camera : Behaviour { }

    /// <summary>Prints what it would draw.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { Engine.Output.WriteLine("Gizmo line " + from + " to " + to + " " + color); }
        public static void DrawWireSphere(Vector3 center, float radius) { Engine.Output.WriteLine("Gizmo sphere " + center + " r " + radius + " " + color); }
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }
}
