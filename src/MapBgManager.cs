using DORVOZA.Common;
using UnityEngine;

/// <summary>
/// Keeps the battle map's far background (the scene object "MapBg", when the map has one) under
/// the camera: centred on the camera's x/y and scaled with its orthographic size, so it always
/// fills the view.
/// </summary>
public class MapBgManager : Singleton<MapBgManager>
{
    private Transform bg;
    private Vector3 bgBaseScale;
    private float baseSize = 1f;
    private float cameraSize;

    /// <summary>Looks the background up again (after a map load or a theme change) and shows it.</summary>
    public void CheckActive()
    {
        GameObject go = GameObject.Find("MapBg");
        bg = go != null ? go.transform : null;
        if (bg == null) return;
        bgBaseScale = bg.localScale;
        baseSize = cameraSize > 0f ? cameraSize : 1f;
        go.SetActive(true);
    }

    public void UpdateBgScale(float size)
    {
        cameraSize = size;
        if (bg == null) return;
        bg.localScale = bgBaseScale * (size / baseSize);
    }

    public void UpdateBgPos(Vector3 cameraPos)
    {
        if (bg == null) return;
        bg.position = new Vector3(cameraPos.x, cameraPos.y, bg.position.z);
    }
}
