/*
 * Wraps one clone of a carousel picture. The constructor copies the template under the same parent
 * at the same position and grabs its texture and position tween. SetPic swaps the picture,
 * SetTwPos tweens the clone to a new x, and CloseTw stops a running tween so the caller can set
 * the position directly.
 */
using UnityEngine;

public class NoticeActItem : ItemView
{
    UITexture m_tex;
    TweenPosition twPos;

    public NoticeActItem(GameObject go)
    {
        transform = Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);
        m_tex = transform.GetComponent<UITexture>();
        twPos = transform.GetComponent<TweenPosition>();
    }

    public void SetPic(string url)
    {
        Texture texture;
        LoadAssetFinish<Texture> asset = null;
        // With asset bundles, the texture is set inside the load callback; otherwise it is loaded
        // at once by name from the activity image folder.
        if (AppStart.UseAssetbundle)
            AssetManager.Instance.LoadAsset<Texture>(url, asset ?? (asset = (tex) =>
            { 
                m_tex.mainTexture = tex;
            }), null, false, true);
        else
        {
            texture = ResManager.Instance.Load(string.Format("AssetBundle/Image/activity/{0}", url), typeof(Texture)) as Texture;
            m_tex.mainTexture = texture;
        }
    }

    public void SetTwPos(float toPosX)
    {
        twPos.from = transform.localPosition;
        twPos.to = new Vector3(toPosX, 0, 0);
        twPos.Replay(true);
    }

    public void CloseTw()
    {
        twPos.enabled = false;
    }
}
