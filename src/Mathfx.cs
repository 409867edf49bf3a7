using UnityEngine;

public static class Mathfx
{
    /// <summary>
    /// The point of the segment from-to nearest to point; a segment of zero length gives from.
    /// </summary>
    public static Vector2 NearestPointStrict(Vector2 from, Vector2 to, Vector2 point)
    {
        Vector2 line = to - from;
        Vector2 direction = line.normalized;
        float along = Mathf.Clamp(Vector2.Dot(point - from, direction), 0f, line.magnitude);
        return from + direction * along;
    }

    /// <summary>
    /// Bell-shaped strength: 1 at distance 0, falling to 0 at the radius and staying 0 beyond it.
    /// </summary>
    public static float GaussFalloff(float distance, float radius)
    {
        float x = distance / radius;
        float edge = Mathf.Exp(-4f);
        return Mathf.Clamp01((Mathf.Exp(-4f * x * x) - edge) / (1f - edge));
    }
}
