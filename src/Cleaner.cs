/*
 * Erases paint from a texture along a stroke for three cleaning tools. Each method clamps a pixel
 * box around the stroke to the texture, reads that block with GetPixels, edits the copied colours
 * in place and writes the block back with SetPixels. None of them call Apply, so the caller must
 * upload the texture afterwards. Towel and shovel fade pixels toward fully transparent black,
 * while the scraper sets alpha from a reference texture.
 */
using UnityEngine;

public class Cleaner
{
    static Texture2D tex1;

    /// <summary>
    /// Towel clean
    /// </summary>
    public static Texture2D TowelClean(Texture2D texture, Vector2 from, Vector2 to, float rad, float hardness)
    {
        float size = rad;
        // The box spans the stroke plus the radius on every side. Example: from (10,20), to
        // (30,25) and rad 5 give x from 5 to 35 and y from 15 to 30, a 30 by 15 block, before
        // clamping to the texture edges.
        float fromy = Mathf.Clamp(Mathf.Min(from.y, to.y) - size, 0, texture.height);
        float fromx = Mathf.Clamp(Mathf.Min(from.x, to.x) - size, 0, texture.width);
        float toy = Mathf.Clamp(Mathf.Max(from.y, to.y) + size, 0, texture.height);
        float tox = Mathf.Clamp(Mathf.Max(from.x, to.x) + size, 0, texture.width);
        float sizex = tox - fromx;
        float sizey = toy - fromy;
        // Pixels are kept only within rad + 1 of the stroke, so rad 5 allows a squared distance up
        // to 36.
        float sqrRad = (rad + 1.0f) * (rad + 1.0f);
        Color[] colors = texture.GetPixels((int)fromx, (int)fromy, (int)sizex, (int)sizey, 0);
        Vector2 pixelPosition = new Vector2(fromx, fromy);
        for (int i = 0; i < (int)sizey; i++)
        {
            for (int j = 0; j < (int)sizex; j++)
            {
                Vector2 p = new Vector2(j, i) + pixelPosition;
                // Distances are measured from the pixel centre, hence the half-pixel offset.
                Vector2 pc = p + new Vector2(0.5f, 0.5f);
                float d = (pc - Mathfx.NearestPointStrict(from, to, pc)).sqrMagnitude;
                if (d > sqrRad)
                    continue;
                float str = Mathfx.GaussFalloff(Mathf.Sqrt(d), rad) * hardness;
                if (str > 0)
                {
                    // GetPixels returns the block row by row, so row i and column j sit at i *
                    // sizex + j.
                    Color pix2 = colors[i * (int)sizex + j];
                    // Color.black * 0 is (0,0,0,0), so str 1 clears the pixel and str 0.5 halves
                    // every channel, alpha included.
                    colors[i * (int)sizex + j] = Color.Lerp(pix2, Color.black * 0, str);
                }
            }
        }

        texture.SetPixels((int)pixelPosition.x, (int)pixelPosition.y, (int)sizex, (int)sizey, colors, 0);

        return texture;
    }

    /// <summary>
    /// Scraper clean
    /// </summary>
    public static Texture2D ScraperClean(Texture2D texture, Texture2D ref_texture, Vector2 from, Vector2 to, Vector2 size, float hardness)
    {
        float fromy = Mathf.Clamp(Mathf.Min(from.y, to.y) - size.y, 0, texture.height);
        float fromx = Mathf.Clamp(Mathf.Min(from.x, to.x) - size.x, 0, texture.width);
        float toy = Mathf.Clamp(Mathf.Max(from.y, to.y) + size.y, 0, texture.height);
        float tox = Mathf.Clamp(Mathf.Max(from.x, to.x) + size.x, 0, texture.width);
        float sizex = tox - fromx;
        float sizey = toy - fromy;
        float sqrRad = (size.x + 1.0f) * (size.y + 1.0f);
        Color[] colors = texture.GetPixels((int)fromx, (int)fromy, (int)sizex, (int)sizey, 0);

        Color[] ref_colors = ref_texture.GetPixels((int)fromx, (int)fromy, (int)sizex, (int)sizey, 0);

        Vector2 pixelPosition = new Vector2(fromx, fromy);
        
        for (int i = 0; i < (int)sizey; i++)
        {
            for (int j = 0; j < (int)sizex; j++)
            {
                Vector2 p = new Vector2(j, i) + pixelPosition;
                Vector2 pc = p + new Vector2(0.5f, 0.5f);
                float d = (pc - Mathfx.NearestPointStrict(from, to, pc)).sqrMagnitude;
                if (d > sqrRad)
                    continue;
                // Only whether str is positive matters here, since its size does not change the
                // result.
                float str = Mathfx.GaussFalloff(Mathf.Sqrt(d), size.y) * hardness;
                if (str > 0)
                {
                    Color pix = colors[i * (int)sizex + j];
                    // Alpha is set, not blended, to 45 percent of the untouched reference alpha,
                    // so repeated passes never go lower. A fully opaque reference gives about 115
                    // of 255.
                    pix.a = 0.45f * ref_colors[i * (int)sizex + j].a ;
                    colors[i * (int)sizex + j] = pix;
                }
            }
        }
        texture.SetPixels((int)pixelPosition.x, (int)pixelPosition.y, (int)sizex, (int)sizey, colors, 0);
        return texture;
    }

    /// <summary>
    /// Fades a box of half-size size around a single point. There is no stroke and no distance
    /// cutoff, so every pixel in the box is lerped toward transparent by its falloff strength.
    /// </summary>
    public static Texture2D ShovelClean(Texture2D texture, Texture2D ref_texture, Vector2 position, Vector2 size, float hardness)
    {
        float fromy = Mathf.Clamp(position.y - size.y, 0, texture.height);
        float fromx = Mathf.Clamp(position.x - size.x, 0, texture.width);
        float toy = Mathf.Clamp(position.y + size.y, 0, texture.height);
        float tox = Mathf.Clamp(position.x  + size.x, 0, texture.width);
        float sizex = tox - fromx;
        float sizey = toy - fromy;
        Color[] colors = texture.GetPixels((int)fromx, (int)fromy, (int)sizex, (int)sizey, 0);

        Color[] ref_colors = ref_texture.GetPixels((int)fromx, (int)fromy, (int)sizex, (int)sizey, 0);
        Vector2 pixelPosition = new Vector2(fromx, fromy);

        for (int i = 0; i < (int)sizey; i++)
        {
            for (int j = 0; j < (int)sizex; j++)
            {
                Vector2 p = new Vector2(j, i) + pixelPosition;
                Vector2 pc = p + new Vector2(0.5f, 0.5f);
                float d = (pc - position).sqrMagnitude;
                float str = Mathfx.GaussFalloff(Mathf.Sqrt(d), size.y) * hardness;
                Color pix = colors[i * (int)sizex + j];
                colors[i * (int)sizex + j] = Color.Lerp(pix, Color.black * 0, str);
            }
        }
        texture.SetPixels((int)pixelPosition.x, (int)pixelPosition.y, (int)sizex, (int)sizey, colors, 0);
        return texture;
    }

    
}
