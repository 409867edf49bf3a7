/*
 * Static helpers that erase paint from a texture along a stroke between two texture-space points.
 * Both methods clamp a pixel box around the stroke, copy it out with GetPixels, edit the copy and
 * write it back with SetPixels, and the caller must call Apply to upload the result. TowelClean
 * fades pixels toward transparent black, while ScraperClean sets their alpha from a reference
 * texture.
 */
using UnityEngine;

public class Drawing
{
    static Texture2D tex1;

    /// <summary>
    /// Towel clean
    /// </summary>
    public static Texture2D TowelClean(Texture2D texture, Vector2 from, Vector2 to, float rad, float hardness)
    {
        float size = rad;
        // The box is the stroke's bounds grown by rad and clamped to the texture, so a stroke
        // partly off the edge only touches pixels inside it.
        float fromy = Mathf.Clamp(Mathf.Min(from.y, to.y) - size, 0, texture.height);
        float fromx = Mathf.Clamp(Mathf.Min(from.x, to.x) - size, 0, texture.width);
        float toy = Mathf.Clamp(Mathf.Max(from.y, to.y) + size, 0, texture.height);
        float tox = Mathf.Clamp(Mathf.Max(from.x, to.x) + size, 0, texture.width);
        float sizex = tox - fromx;
        float sizey = toy - fromy;
        float sqrRad = (rad + 1.0f) * (rad + 1.0f);
        Color[] colors = texture.GetPixels((int)fromx, (int)fromy, (int)sizex, (int)sizey, 0);
        Vector2 pixelPosition = new Vector2(fromx, fromy);
        for (int i = 0; i < (int)sizey; i++)
        {
            for (int j = 0; j < (int)sizex; j++)
            {
                Vector2 p = new Vector2(j, i) + pixelPosition;
                Vector2 pc = p + new Vector2(0.5f, 0.5f);
                // Squared distance from the pixel centre to the point Mathfx.NearestPointStrict
                // returns for the segment from to to; pixels beyond rad + 1 are skipped.
                float d = (pc - Mathfx.NearestPointStrict(from, to, pc)).sqrMagnitude;
                if (d > sqrRad)
                    continue;
                float str = Mathfx.GaussFalloff(Mathf.Sqrt(d), rad) * hardness;
                if (str > 0)
                {
                    Color pix2= colors[i * (int)sizex + j];
                    // Lerps toward (0,0,0,0) by str. Example: str 0.25 on opaque white gives 0.75
                    // in every channel, alpha included.
                    colors[i * (int)sizex + j] = Color.Lerp(pix2, Color.black*0, str);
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

        // Reads the same block of the reference texture, so each scraped pixel's alpha comes from
        // the unedited source.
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
                float str = Mathfx.GaussFalloff(Mathf.Sqrt(d), size.y) * hardness;
                if (str > 0)
                {
                    Color pix = colors[i * (int)sizex + j];
                    // Only a positive str is needed. The new alpha is 0.45 of the reference alpha,
                    // so repeated passes never take it lower.
                    pix.a = 0.45f * ref_colors[i * (int)sizex + j].a ;
                    colors[i * (int)sizex + j] = pix;
                }
            }
        }
        texture.SetPixels((int)pixelPosition.x, (int)pixelPosition.y, (int)sizex, (int)sizey, colors, 0);
        return texture;
    }

    
}
