/*
 * Maps a value into the start..end range according to a Unity WrapMode.
 */
using UnityEngine;

namespace SplineUtilities{
    public static class SplineUtils
    {
        public static float WrapValue(float v, float start, float end, WrapMode wMode)
        {
            switch (wMode)
            {
                case WrapMode.Once:
                case WrapMode.ClampForever:
                    // For example, v = 2.3 in 0..1 clamps to 1.
                    return Mathf.Clamp(v, start, end);

                case WrapMode.Default:
                case WrapMode.Loop:
                    // Loop wraps v = 2.3 in 0..1 to 0.3.
                    return Mathf.Repeat(v, (end - start)) + start;

                case WrapMode.PingPong:
                    // PingPong bounces v = 1.3 in 0..1 back to 0.7.
                    return Mathf.PingPong(v, (end - start)) + start;

                default:
                    // Any other mode returns v unchanged.
                    return v;
            }
        }
    }
}
