/*
 * Loads the "snake" prefab once into a static template and creates UI snake copies from it. When
 * the template is missing, CreateSnake loads it, either asynchronously from an asset bundle or
 * synchronously through ResManager, then calls itself again to take the instantiate branch. Each
 * copy is activated, put on the given layer, parented with unit scale at local zero, and given a
 * UISnakeController that is passed to the callback.
 */
using UnityEngine;
using System;
using DORVOZA.Common;

public class UISnakeManager : Singleton<UISnakeManager> {

	/// <summary>
	/// Static, so all callers share one template, and PreloadRes can fill it before any CreateSnake
	/// call.
	/// </summary>
	protected static GameObject clone = null;

    public void PreloadRes()
    {
        string url = "snake";
        AssetManager.Instance.LoadAsset<GameObject>(url + ".assetbundle", (obj) =>
            {
                clone = obj;
            }, null, false, true);
       }

	public void CreateSnake (Transform parent, ViewLayer layer, Action<UISnakeController> act = null) {
        if (clone == null)
        {
            string url = "snake";

            if (AppStart.UseAssetbundle)
            {

                AssetManager.Instance.LoadAsset<GameObject>(url + ".assetbundle", (obj) =>
                {
                    clone = obj;
                    // Re-enters once the template is assigned and builds the copy.
                    CreateSnake(parent, layer, act);
                }, null, false, true);
               
            }
            else
            {
                // This local shadows the static field, and is copied into it only after the null
                // check. A missing resource therefore leaves the template null, logs an error, and
                // never calls the callback.
                GameObject clone = ResManager.Instance.Load("AssetBundle/Model/" + url, null) as GameObject;

                if (clone == null)
                {
                    OutLog.Error(this, "res not exist:" + url);
                    return;
                }
                UISnakeManager.clone = clone;
                CreateSnake(parent, layer, act);
            }
        }
        else {
            GameObject go = GameObject.Instantiate<GameObject>(clone);

            go.name = "ui_snake";
            go.SetActive(true);
            UIUtils.SetLayer(go, layer);
            // Parenting happens before scale and position are set, so both values are applied
            // relative to parent.
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            UISnakeController cnt = go.AddComponent<UISnakeController>();
            
            // The callback is optional and receives the controller that was just added.
            if (act != null) act(cnt);
        }
	}
}
