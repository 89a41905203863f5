// Stand-in for Unity's built-in components and render settings that the scripts touch: they keep
// what they are told (the state played, the volume, the colour) so the host can show it.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public string trigger { get; private set; }
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>
        /// Only records the state name; nothing plays, so no animation events follow as they would
        /// in Unity.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { trigger = name; }
    }

    public class AudioSource : Behaviour
    {
        private float _volume = 1;
        private bool paused;

        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public float volume { get { return _volume; } set { _volume = System.Math.Clamp(value, 0f, 1f); } }

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class MeshCollider : Behaviour { }

    public class MeshRenderer : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class RenderSettings
    {
        public static float fogEndDistance { get; set; }
        public static Color ambientLight { get; set; }
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public static class QualitySettings
    {
        private static int level;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
