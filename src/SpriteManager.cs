using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprites by name from the Resources folder Def.ResourcePath.Sprite, each loaded once.
/// </summary>
public class SpriteManager
{
    public static readonly SpriteManager Instance = new SpriteManager();

    private readonly Dictionary<string, Sprite> Sprites_ = new Dictionary<string, Sprite>();

    public Sprite GetSprite(string name)
    {
        Sprite sprite;
        if (!Sprites_.TryGetValue(name, out sprite))
        {
            sprite = Resources.Load<Sprite>(Def.ResourcePath.Sprite + name);
            Sprites_.Add(name, sprite);
        }
        return sprite;
    }
}
