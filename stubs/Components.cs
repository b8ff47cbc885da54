// Stand-in for the game engine (not the engine itself): camera, animation, audio and the
// renderers, which keep their state and draw or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>Orthographic, through the viewport: the centre of rect, in pixels, is the camera's position, half its height is orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var unit = orthographicSize / (rect.height * Screen.height / 2f);
            var centreX = (rect.x + rect.width / 2f) * Screen.width;
            var centreY = (rect.y + rect.height / 2f) * Screen.height;
            return new Vector3(transform.position.x + (p.x - centreX) * unit, transform.position.y + (p.y - centreY) * unit, transform.position.z);
        }
    }

    /// <summary>
    /// Stands in for the scene's animation clips: the host adds clips, each bound to a bool or a
    /// trigger, with a length and an action called with the clip's progress from 0 to 1.
    /// </summary>
    public class Animator : Behaviour
    {
        class Clip { public string parameter; public float length; public Action<Animator, float> action; }

        public int layerCount = 1;
        Clip[] clips = new Clip[0];
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        readonly Dictionary<Clip, float> playing = new Dictionary<Clip, float>();

        /// <summary>Host API.</summary>
        public void AddClip(string parameter, float length, Action<Animator, float> action) =>
            clips = clips.Append(new Clip { parameter = parameter, length = length, action = action }).ToArray();

        public float GetLayerWeight(int layer) => weights.TryGetValue(layer, out var w) ? w : layer == 0 ? 1 : 0;
        public void SetLayerWeight(int layer, float weight) => weights[layer] = weight;

        public void SetBool(string name, bool value)
        {
            bools.TryGetValue(name, out var was);
            bools[name] = value;
            if (value && !was) SetTrigger(name);
        }

        public void SetTrigger(string name)
        {
            foreach (var clip in clips.Where(c => c.parameter == name))
            {
                playing[clip] = 0;
                clip.action(this, 0);
            }
        }

        internal void Advance(float dt)
        {
            foreach (var clip in playing.Keys.ToArray())
            {
                var progress = Math.Min(1, (playing[clip] += dt) / clip.length);
                if (progress >= 1) playing.Remove(clip);
                clip.action(this, progress);
            }
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float time;
        public bool isPlaying;
        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() => isPlaying = false;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class MeshRenderer : Behaviour
    {
        public int sortingLayerID;
        public string sortingLayerName;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10;
        public bool enableEmission = true;
    }

    public class WindZone : Component
    {
        public float windMain = 1, windTurbulence = 1, windPulseFrequency, windPulseMagnitude = 1;
    }

    public class Canvas : Behaviour { }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    /// <summary>Says what the device would do.</summary>
    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("Handheld: vibrate");

        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) =>
            Console.WriteLine("Handheld: play movie " + path);
    }
}
