// Stand-in for the OUYA controllers (OuyaSDK.OuyaInput): the buttons and stick axes that each of
// the four controllers holds in the current frame, as the start says.
using System.Collections.Generic;
using System.Linq;

namespace OuyaSDK
{
    public static class OuyaInput
    {
        static readonly HashSet<int>[] held = Enumerable.Range(0, 4).Select(_ => new HashSet<int>()).ToArray();
        static readonly HashSet<int>[] pressed = Enumerable.Range(0, 4).Select(_ => new HashSet<int>()).ToArray();
        static readonly Dictionary<int, float>[] axes = Enumerable.Range(0, 4).Select(_ => new Dictionary<int, float>()).ToArray();

        public static bool GetButton(int controller, int button) => held[controller].Contains(button);

        public static bool GetButtonDown(int controller, int button) => pressed[controller].Contains(button);

        public static float GetAxis(int controller, int axis) => axes[controller].GetValueOrDefault(axis);

        /// <summary>Sets what a controller holds in this frame; buttons not held in the last one are pressed.</summary>
        public static void Hold(int controller, IEnumerable<int> buttons, IDictionary<int, float> axisValues)
        {
            var now = new HashSet<int>(buttons);
            pressed[controller] = new HashSet<int>(now.Except(held[controller]));
            held[controller] = now;
            axes[controller] = new Dictionary<int, float>(axisValues);
        }
    }
}
