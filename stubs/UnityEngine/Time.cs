// Stand-in for Unity's Time, Input, KeyCode and WaitForSeconds: the frame's clock and the keys
// that the host holds down.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;

        public static float deltaTime { get; internal set; }

        public static float timeScale = 1;
    }

    public enum KeyCode { E, R, Mouse0, Mouse1 }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains(key);
        }

        /// <summary>True only in the first frame that the key is held.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
