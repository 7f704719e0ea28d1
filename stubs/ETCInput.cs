// Stand-in for the Easy Touch Controls joystick (ETCInput): an axis holds the value the host last set for it.
using System.Collections.Generic;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        return axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }
}
