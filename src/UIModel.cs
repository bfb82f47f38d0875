/*
 * Shows particle effects through a separate model camera at the screen spot of a UI slot, keeping
 * one instance per effect id and reusing it on later calls.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
public class UIModel : MonoBehaviour 
{
    public static UIModel Instance;
    public Camera RelatedCamera;    //关联的UI摄像机
    public Camera ViewCamera;       //实体模型摄像机

    private UIViewport viewport;
    private Dictionary<int, GameObject> effectDic = new Dictionary<int, GameObject>();
    void Awake()
    {
        Instance = this;

        ViewCamera = gameObject.transform.GetComponent<Camera>();
        RelatedCamera = World.cameraUI2;
    }

    public void ShowEffect(int effectId,Transform slotUI2)
    {
        // Maps the slot through screen space, from UI camera world to screen and then from model
        // camera screen to world, so the effect lines up with the widget.
        Vector3 v3 = ViewCamera.ScreenToWorldPoint(RelatedCamera.WorldToScreenPoint(slotUI2.position));
        if (effectDic.ContainsKey(effectId))
        {
            effectDic[effectId].SetActive(true);
            effectDic[effectId].transform.position = v3;
        }
        else
        {
            var go = CreateUIEffect(effectId,v3);
            effectDic[effectId] = go;
        }
    }

    public void HideEffect(int effectId)
    {
        if (effectDic.ContainsKey(effectId))
        {
            effectDic[effectId].SetActive(false);
        }
    }
    private GameObject CreateUIEffect(int effectId,Vector3 pos)
    {
        // Ids absent from the TEffect table are logged and yield null.
        if (!TData<TEffect>.Contains(effectId))
        {
            OutLog.Error(null, "not exist effect id = " + effectId);
            return null;
        }
        TEffect tEffect = TData<TEffect>.GetData(effectId);
        var effect = ResManager.Instance.LoadEffect(tEffect.url) as GameObject;
        var go = Instantiate(effect) as GameObject;
        go.SetActive(true);
        go.transform.parent = gameObject.transform;

        // The instance is put on the UIModel layer and scaled uniformly by the table's scale
        // value.
        NGUITools.SetLayer(go, LayerMask.NameToLayer("UIModel"));//设置层级

        go.transform.localScale = new Vector3(tEffect.scale, tEffect.scale, tEffect.scale);
        go.transform.position = pos;

        return go;
    }
}
