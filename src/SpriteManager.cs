/*
 * Keeps sprites for UI and snake skins in memory and hands them out by name and index. Named
 * sprites are registered once through SetSprite. LoadSnakeSprite loads snake atlases on request
 * from an asset bundle or from Resources, and their load state is tracked per atlas name.
 * GetSnakeSprite falls back to a default head or body sprite when an atlas is unknown, not yet
 * loaded or lacks the index, so SetDefaultSnakeSprite must supply at least two sprites first.
 */
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// Load state for one snake atlas; usedTime holds the realtimeSinceStartup value from when the load
/// was requested or completed.
/// </summary>
public class SpriteAltasInfo
{
    public string name;
    public float usedTime;
    public bool isLoaded;
    public AssetBundle ab;

    public override string ToString()
    {
        return "name=" + name +
                ",ab=" + ab;
    }
}
public class SpriteManager : Singleton<SpriteManager> {

    /// <summary>
    /// Atlas name served from defaultSnakeSprites instead of being loaded; index 0 is the head and
    /// index 1 the body.
    /// </summary>
    private string DEFAULT_SPRITE = "snake_random";
    private int DEFAULT_SPRITE_HEAD = 0;
    private int DEFAULT_SPRITE_BODY = 1;

    private static Dictionary<string, Sprite> otherSprites = new Dictionary<string, Sprite>();
    private static Dictionary<string, Sprite[]> snakeSprites = new Dictionary<string, Sprite[]>();
    private static Sprite[] defaultSnakeSprites;

    /// <summary>
    /// An entry exists from the moment a load is requested, with isLoaded false until the load
    /// completes.
    /// </summary>
    private Dictionary<string, SpriteAltasInfo> infoDic = new Dictionary<string, SpriteAltasInfo>();

    public static void SetSprite(string name, Sprite sp)
    {
        if (otherSprites.ContainsKey(name))
        {
            // The first sprite registered under a name wins; later ones are logged and dropped.
            OutLog.Error(null, "ERROR:have contain other sprite=" + name);
            return;
        }
        otherSprites[name] = sp;
    }

    public static void SetDefaultSnakeSprite(Sprite[] sprites)
    {
        defaultSnakeSprites = sprites;
    }
    
	public Sprite GetSprite(string spriteName)
	{
        if (otherSprites.ContainsKey(spriteName))
            return otherSprites[spriteName];
        else
        {
            OutLog.Error(null, "DEFAULT_SPRITE don't contain sprite:" + spriteName);
            return null;
        }
    }
    
    public void LoadSnakeSprite(string altasName, System.Action act)
    {
        // Atlases already loaded, and the built-in default, call back at once without loading.
        if ((infoDic.ContainsKey(altasName) && infoDic[altasName].isLoaded) 
            || altasName.Equals(DEFAULT_SPRITE))
        {
            if (act != null)
                act();
            return;
        }

        infoDic[altasName] = new SpriteAltasInfo() { usedTime = Time.realtimeSinceStartup, name = altasName};


        if(AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAssetBundle(altasName + ".assetbundle", obj =>
            {
                AssetBundle ab = (AssetBundle)obj;
                Sprite[] sprites = ab.LoadAllAssets<Sprite>();
                snakeSprites[altasName] = sprites;

                // Unload(false) frees the bundle data but keeps the sprites just loaded from it.
                ab.Unload(false);
                // Recreates the entry if it was removed while the load was pending.
                if (!infoDic.ContainsKey(altasName))
                {
                    infoDic[altasName] = new SpriteAltasInfo() { usedTime = Time.realtimeSinceStartup, name = altasName };
                }

                infoDic[altasName].isLoaded = true;
                infoDic[altasName].ab = ab;

                if (act != null)
                    act();
            });
        }
        else
        {
            // Outside bundle mode, the atlas comes from a Resources folder path built from the
            // atlas name.
            Sprite[] sprites = Resources.LoadAll<Sprite>("AssetBundle/Image/snake/" + altasName);
            snakeSprites[altasName] = sprites;
            infoDic[altasName].isLoaded = true;

            if (act != null)
                act();
        }

    }



    public Sprite GetSnakeSprite(string altasName, int index, bool isHead = false)
    {
        if (altasName.Equals(DEFAULT_SPRITE))
        {
            // An out-of-range index logs an error and falls back to the default head or body.
            if (index >= 0 && index < defaultSnakeSprites.Length)
            {
                return defaultSnakeSprites[index];
            }
            else
            {
                OutLog.Error(null, altasName + " not contain default sprite index:" + index);
                return GetSnakeDefaultSprite(isHead);
            }
        }
        else if(infoDic.ContainsKey(altasName))
        {
            SpriteAltasInfo info = infoDic[altasName];
            if (info.isLoaded)
            {
                if (index >= 0 && index < snakeSprites[altasName].Length)
                {
                    return snakeSprites[altasName][index];
                }
                else
                {
                    OutLog.Error(null, altasName + " not contain sprite index:" + index);
                    return GetSnakeDefaultSprite(isHead);
                }
            }else
                return GetSnakeDefaultSprite(isHead);
        }
        else
        {
            return GetSnakeDefaultSprite(isHead);
        }
    }

    public Sprite GetSnakeDefaultSprite(bool isHead)
    {
        if(isHead)
            return defaultSnakeSprites[DEFAULT_SPRITE_HEAD];
        else
            return defaultSnakeSprites[DEFAULT_SPRITE_BODY];
    }
    
    public void ClearSnakeSprite()
    {
    }

    /// <summary>
    /// Requests the atlas of every player table entry without a callback; in bundle mode these
    /// finish loading later.
    /// </summary>
    public void PreloadSprite()
    {
        List<int> playerIdList = new List<int>();
        playerIdList = Com.Data.TData<Com.Data.TPlayer>.GetIdList();
        for (int i = 0; i < playerIdList.Count; i++)
        {
            Com.Data.TPlayer player = Com.Data.TData<Com.Data.TPlayer>.GetData(playerIdList[i]);
            if (player != null)
                LoadSnakeSprite(player.spriteName, null);
        }
    }
}
