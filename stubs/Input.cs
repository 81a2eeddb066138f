// Stand-in for the Unity engine's input, cursor and time, so the game's scripts run here. It is not
// the engine: the host says which keys are held and how the mouse moves in each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D, Space, LeftShift, Escape, R }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Vector2 mouse;

        /// <summary>
        /// Stand-in only: the keys held and the mouse's move in the coming frame. Pressed anew, every
        /// key counts as going down, and each key held before as let go, in this one frame.
        /// </summary>
        public static void SetFrame(ICollection<KeyCode> keys, Vector2 mouseMove, bool pressedAnew)
        {
            down = pressedAnew ? keys.ToHashSet() : keys.Except(held).ToHashSet();
            up = pressedAnew ? held : held.Except(keys).ToHashSet();
            held = keys.ToHashSet();
            mouse = mouseMove;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>Unity's default axes: A/D, W/S, and the mouse's move at a sensitivity of 0.1.</summary>
        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Held(KeyCode.D) - Held(KeyCode.A),
            "Vertical" => Held(KeyCode.W) - Held(KeyCode.S),
            "Mouse X" => mouse.x * 0.1f,
            "Mouse Y" => mouse.y * 0.1f,
            _ => throw new System.ArgumentException("Input Axis " + axisName + " is not setup"),
        };

        /// <summary>Unsmoothed here: the game reads only the mouse through it.</summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static bool GetButton(string buttonName) => buttonName == "Jump" ? GetKey(KeyCode.Space) : throw new System.ArgumentException("Input Button " + buttonName + " is not setup");

        static float Held(KeyCode key) => GetKey(key) ? 1 : 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => fixedDeltaTime;
    }
}
