/*
 * Caches shaders under lowercase short names. InitShader loads every asset in a bundle into
 * shaderDic, and GetShader turns a "Path/Name" into its last segment and returns the cached
 * shader, or else caches the result of Shader.Find. Both methods write to shaderDic, so a later
 * InitShader overwrites any matching earlier lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 统一的shader管理类
/// </summary>
public class ShaderManager
{
    private AssetBundle assetBundle;

    Dictionary<string, Shader> shaderDic = new Dictionary<string, Shader>();

    /// <summary>
    /// <"Path/Name", "name">
    /// </summary>
    Dictionary<string, string> nameDic = new Dictionary<string, string>();

    public static ShaderManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShaderManager();                
            }
            return instance;
        }
    }

    private static volatile ShaderManager instance = null;



    public void InitShader(AssetBundle asset)
    {
        assetBundle = asset;
        string[] shaders = assetBundle.GetAllAssetNames();

        for (int i = 0; i < shaders.Length; i++)
        {
            Shader shader = assetBundle.LoadAsset<Shader>(shaders[i]);
            int begin = shaders[i].LastIndexOf('/');
            int end = shaders[i].LastIndexOf('.');
            // Takes the text between the last '/' and the last '.', e.g.
            // "assets/shaders/Water.shader" gives "water".
            string lowName = shaders[i].Substring(begin + 1, end - begin - 1).ToLower();
            shaderDic[lowName] = shader;            
        }
    }

    public Shader GetShader(string name)
    {
        if (nameDic.ContainsKey(name) == false)
        {
            int index = name.LastIndexOf('/');
            // "Custom/Water" gives "water"; with no '/', index is -1 and the whole name is kept.
            string lowName = name.Substring(index + 1, name.Length - index - 1).ToLower();
            nameDic[name] = lowName;

        }

        if (shaderDic.ContainsKey(nameDic[name]))
        {
            return shaderDic[nameDic[name]];
        }
        else
        {
            // The Shader.Find result is stored even when it is null, so a missing name is not
            // searched again.
            shaderDic[nameDic[name]] = Shader.Find(name);
            return shaderDic[nameDic[name]];   
        }
    }
}
