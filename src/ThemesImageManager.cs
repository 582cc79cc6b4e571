/*
 * Loads sprite sheets and textures from Resources for theme cards and backgrounds, and stores
 * loaded sprite sheets by resource path.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemesImageManager : MonoBehaviour
{
    private Dictionary<string, Sprite[]> sprites = new Dictionary<string, Sprite[]>();
    private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

    public Sprite[] LoadSprites(string resource)
    {
        Sprite[] res = null;
        if (!sprites.ContainsKey(resource))
        {
            res = Resources.LoadAll<Sprite>(resource);
            // Only non-empty sheets are stored, so a missing path is looked up again on every
            // call.
            if (res.Length > 0)
            {
                sprites[resource] = res;
            }
        }
        else
        {
            res = sprites[resource];
        }
        return res;
    }

    public Texture LoadTexture(string resource)
    {
        Texture res = null;
        if (!textures.ContainsKey(resource))
        {
            res = Resources.Load<Texture>(resource);
        }
        else
        {
            res = textures[resource];
        }
        return res;
    }

    /// <summary>
    /// Searches the sheet for the first sprite with this name. It returns null when the sheet is
    /// missing or no name matches.
    /// </summary>
    public Sprite LoadSprite(string resource, string name)
    {
        Sprite res = null;
        Sprite[] sprites = LoadSprites(resource);
        if (sprites != null)
        {
            foreach (Sprite sprite in sprites)
            {
                if (sprite.name == name)
                {
                    res = sprite;
                    break;
                }
            }
        }
        return res;
    }
}
