using UnityEngine;

public static class UIUtils
{
    /// <summary>
    /// Puts go and all its children on the layer named like the ViewLayer value ("UIModel",
    /// "UI2" ...), as UIModel.cs does with NGUITools.SetLayer; an unknown name changes nothing.
    /// </summary>
    public static void SetLayer(GameObject go, ViewLayer layer)
    {
        int index = LayerMask.NameToLayer(layer.ToString());
        if (go == null || index < 0) return;
        NGUITools.SetLayer(go, index);
    }
}
