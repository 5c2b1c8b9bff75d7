// Stand-in for the Unity engine (UnityEngine.dll): renderers, Animator, AudioSource, Camera,
// Canvas and CanvasGroup. They hold the values they are given; nothing is drawn and no sound is
// played on a device.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material = new Material();
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>Keeps the parameters it is set and the state it is told to play.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }

        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
    }

    /// <summary>Keeps its clip, volume, loop and playing state; there is no sound device. A one-shot clip counts in oneShots.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
    }

    public class Camera : Behaviour
    {
        /// <summary>World to screen: the camera's local plane, one unit a pixel, centred on the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
    }
}
