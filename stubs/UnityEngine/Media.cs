// A stand-in for the Unity engine, not the engine: sound, particles, scene loading and UI, as the game scripts use them.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        private float pan;
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float panStereo { get => pan; set => pan = Math.Clamp(value, -1f, 1f); }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public bool isEmitting { get; private set; } = true;
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isEmitting = false;
    }

    // There are no scenes here: the progress rises a tenth a frame to 0.9, then the load is done.
    public class AsyncOperation
    {
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Step()
        {
            if (progress >= .9f)
            {
                // isDone turns true while progress stays at 0.9, unlike Unity, whose progress
                // reads 1 once the load is done.
                isDone = true;
            }
            else
            {
                progress = Math.Min(.9f, progress + .1f);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build index is ignored here and no scene is loaded, unlike Unity.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var load = new AsyncOperation();
            Engine.loads.Add(load);
            return load;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        private float current;
        public float minValue, maxValue = 1f;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
        public float normalizedValue => (current - minValue) / (maxValue - minValue);
    }

    public class Image : Behaviour
    {
        public RectTransform rectTransform { get; } = new();
    }
}
