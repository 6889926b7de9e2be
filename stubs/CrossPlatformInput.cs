// Small working replacement for the Standard Assets' CrossPlatformInputManager: GetAxis gives the
// value that the host's joystick set for that axis (Host.SetAxis), 0 where none.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0f; }
    }
}
