using UnityEngine;

public partial class CleanerTool
{
    /// <summary>
    /// Where the ray meets the sprite's plane inside the sprite, gives the pixel position in the
    /// sprite's texture and that pixel's colour, and true. Anywhere else gives false.
    /// </summary>
    bool IntersectsSprite(SpriteRenderer spriteRenderer, Ray ray, out Color color, out Vector2 position)
    {
        color = new Color();
        position = Vector2.zero;

        Transform spriteTransform = spriteRenderer.transform;
        Plane plane = new Plane(spriteTransform.forward, spriteTransform.position);
        float distance;
        if (!plane.Raycast(ray, out distance))
        {
            return false;
        }

        // The sprite's bounds are in its local space, so the hit is brought into that space too.
        Sprite sprite = spriteRenderer.sprite;
        Vector3 local = spriteTransform.InverseTransformPoint(ray.GetPoint(distance));
        Bounds bounds = sprite.bounds;
        float u = (local.x - bounds.min.x) / bounds.size.x;
        float v = (local.y - bounds.min.y) / bounds.size.y;
        if (u < 0 || u > 1 || v < 0 || v > 1)
        {
            return false;
        }

        Rect rect = sprite.rect;
        position = new Vector2(rect.x + u * rect.width, rect.y + v * rect.height);
        color = sprite.texture.GetPixel((int)position.x, (int)position.y);
        return true;
    }
}
