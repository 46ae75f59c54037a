using UnityEngine;

public static class UniversalFunc
{
    /// <summary>
    /// min inclusive, max exclusive, so adjacent bands never both match.
    /// </summary>
    public static bool isBeetween(float value, float min, float max)
    {
        return min <= value && value < max;
    }
}
