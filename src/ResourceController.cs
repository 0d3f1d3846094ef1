/*
 * Caches assets loaded from Unity's Resources folders, with one dictionary per asset kind keyed by
 * resource path, so each path is loaded at most once while the singleton lives. Each getter loads
 * on first request when isAutoCreate is true, stores the result and then reads it back from the
 * dictionary. Sliced sprites are cached per atlas path as a name-to-sprite map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceController : CSingleton<ResourceController>
{
    private Dictionary<string, GameObject> _gameObjectList = new Dictionary<string, GameObject>();
    private Dictionary<string, Sprite> _spriteList = new Dictionary<string, Sprite>();
    private Dictionary<string, AudioClip> _soundList = new Dictionary<string, AudioClip>();
    private Dictionary<string, Dictionary<string, Sprite>> _spriteAtlasList = new Dictionary<string, Dictionary<string, Sprite>>();
    private Dictionary<string, Font> _fontList = new Dictionary<string, Font>();
    private Dictionary<string, RuntimeAnimatorController> _animatorControllerList = new Dictionary<string, RuntimeAnimatorController>();

    public GameObject GetObjectForKey(string filepath, bool isAutoCreate = true)
    {
        // With isAutoCreate false, a path that was never cached throws KeyNotFoundException at the
        // lookup below.
        if (isAutoCreate && !_gameObjectList.ContainsKey(filepath))
        {
            GameObject temp = Resources.Load<GameObject>(filepath);
            // A failed load still caches null, so later calls return null without retrying.
            _gameObjectList.Add(filepath, temp);
        }

        return _gameObjectList[filepath];
    }

    public Font GetFontForKey(string filepath, bool isAutoCreate = true)
    {
        if (isAutoCreate && !_fontList.ContainsKey(filepath))
        {
            Font temp = Resources.Load<Font>(filepath);
            // Unity's built-in fonts are the fallback when the Resources load fails.
            if (temp == null)
            {
                temp = Resources.GetBuiltinResource<Font>(filepath);
                if (temp == null)
                {
                    // Returns without caching, so a missing font is retried on each call.
                    return null;
                }
            }

            _fontList.Add(filepath, temp);
        }

        return _fontList[filepath];
    }

    public Sprite GetSpriteForKey(string filepath, bool isAutoCreate = true)
    {
        if (isAutoCreate && !_spriteList.ContainsKey(filepath))
        {
            Sprite temp = Resources.Load<Sprite>(filepath);
            _spriteList.Add(filepath, temp);
        }

        return _spriteList[filepath];
    }

    public Sprite GetSpriteForKey(string atlasFilepath, string slicedSpriteName, bool isAutoCreate = true)
    {
        if (isAutoCreate && !_spriteAtlasList.ContainsKey(atlasFilepath))
        {
            Sprite[] atlasList = Resources.LoadAll<Sprite>(atlasFilepath);
            // Every sprite under the atlas path is loaded at once, and later requests for the same
            // atlas reuse this map.
            _spriteAtlasList.Add(atlasFilepath, GetSpriteInAtlas(atlasList));
        }

        // An unknown sliced name throws KeyNotFoundException.
        return _spriteAtlasList[atlasFilepath][slicedSpriteName];
    }

    private Dictionary<string, Sprite> GetSpriteInAtlas(Sprite[] atlas)
    {
        Dictionary<string, Sprite> results = new Dictionary<string, Sprite>();
        foreach (Sprite item in atlas)
        {
            // Dictionary.Add throws ArgumentException if two sprites in the atlas share a name.
            results.Add(item.name, item);
        }
        return results;
    }

    public AudioClip GetAudioClipForKey(string filePath, bool isAutoCreate = true)
    {
        if (isAutoCreate && !_soundList.ContainsKey(filePath))
        {
            AudioClip temp = Resources.Load<AudioClip>(filePath);
            _soundList.Add(filePath, temp);
        }
        return _soundList[filePath];
    }

    public RuntimeAnimatorController GetAnimatorControllerForKey(string filePath, bool isAutoCreate = true)
    {
        if (isAutoCreate && !_animatorControllerList.ContainsKey(filePath))
        {
            RuntimeAnimatorController temp = Resources.Load<RuntimeAnimatorController>(filePath);
            _animatorControllerList.Add(filePath, temp);
        }
        return _animatorControllerList[filePath];
    }
}
