/*
 * Shows three personal photo slots as thumbnails plus a large view of the selected one, reading
 * URLs, the selected index and per-slot status values from PersonCenterModule. PersonPhotoItem
 * wraps one thumbnail slot, forwards clicks to the module's ClickSelectPhoto and loads its texture
 * only when the URL changes. PersonPhotoView builds the items in Init, refreshes them all when
 * opened, and offers take, select, delete and set-head buttons that act only when the photos shown
 * are the viewer's own. The large photo is loaded asynchronously behind WaitingView; on devices, a
 * reply for a URL that is no longer current is dropped and its texture destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DORVOZA.Common;

public class PersonPhotoItem : ItemView 
{
    private UISprite imgBg;
    private UITexture curTex;
    private GameObject goPhotoStatus;
    private GameObject goMyHeadAdd;
    /// <summary>
    /// One-based slot number, used as the key into myPhotoDic, otherPhotoDic and photoStatusDic; it
    /// stays 0 until SetPos is called.
    /// </summary>
    public int curPos = 0;
    /// <summary>
    /// Wraps the given object in place, unlike GarlandItem, which clones its template; the Button
    /// on the root object routes clicks to ClickItem.
    /// </summary>
    public PersonPhotoItem(GameObject go)
    {
        this.transform = go.transform;
        FillNameData(this.transform);
        imgBg = FindComponent<UISprite>("MyHeadImg");
        transform.GetComponent<Button>().onClick = ClickItem;
        curTex = FindComponent<UITexture>("MyHeadTex");
        goPhotoStatus = FindTransform("GoPhotoStatus").gameObject;
        goMyHeadAdd = FindTransform("GoMyHeadAdd").gameObject;
    }

    private void ClickItem(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.ClickSelectPhoto(curPos);
    }

    public void SetPos(int pos)
    {
        curPos = pos;
    }

    /// <summary>
    /// Highlights only the item whose curPos equals pos; for example, pos 2 highlights the second
    /// slot and resets the other two.
    /// </summary>
    public void Select(int pos)
    {
        if (curPos == pos)
        {
            imgBg.spriteName = "panel-qiandaodixuanzhong";
        }
        else
        {
            imgBg.spriteName = "panel-youxishujudiban";
        }
    }

    /// <summary>
    /// URL last requested for this thumbnail, so repeated refreshes with the same URL skip the
    /// load; it is reset to empty when the slot has no photo.
    /// </summary>
    private string strTmpHeadUrl = "";
    public void UpdatePhotoTex()
    {
        if (curTex == null)
            return;
        string url ;
        // The viewer's own photos come from myPhotoDic and anyone else's from otherPhotoDic, both
        // keyed by curPos.
        if (Singleton<PersonCenterModule>.Instance.curPhotoPid == World.pid)
        {
            url = Singleton<PersonCenterModule>.Instance.myPhotoDic[curPos];
        }
        else
        {
            url = Singleton<PersonCenterModule>.Instance.otherPhotoDic[curPos];
        }

        goPhotoStatus.SetActive(false);
        if (string.IsNullOrEmpty(url))
        {
            curTex.mainTexture = null;
            strTmpHeadUrl = "";
            goMyHeadAdd.SetActive(true);
        }
        else
        {
            goMyHeadAdd.SetActive(false);
            // The status marker shows only on the viewer's own photos whose photoStatusDic value
            // is anything other than 1.
            if (Singleton<PersonCenterModule>.Instance.photoStatusDic[curPos] != 1 && Singleton<PersonCenterModule>.Instance.curPhotoPid == World.pid)
                goPhotoStatus.SetActive(true);
            if (strTmpHeadUrl == url)
                return;
            strTmpHeadUrl = url;
            // The old texture is cleared before the asynchronous load starts; the callback assigns
            // whatever arrives, which is null if the object is not a Texture2D.
            curTex.mainTexture = null;

            AssetManager.Instance.LoadHead(url, delegate(UnityEngine.Object obj)
            {
                Texture2D tex = obj as Texture2D;
                curTex.mainTexture = tex;
            });
        }
    }
}
/// <summary>
/// A non-full-screen NormalView on the UI2 layer with no background, built from the
/// "PersonPhotoView" prefab.
/// </summary>
public class PersonPhotoView : BaseView<PersonPhotoView>
{
    public override string prefabName
    {
        get
        {
            return "PersonPhotoView";
        }
    }
    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }
    public override bool isNeedShowBg
    {
        get
        {
            return false;
        }
    }
    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    /// <summary>
    /// Sets the loop counts and the denominator of the "n/3" count label; the prefab must contain
    /// GoMyHead0 to GoMyHead2.
    /// </summary>
    const int MAX_PHOTO = 3;
    /// <summary>
    /// Small-photo URL of the large photo last requested, before GetBigPhotoUrl converts it; the
    /// load callbacks compare against it to detect stale replies.
    /// </summary>
    string m_strTmpBigUrl = "";

    Button m_btnMask;
    Button m_btnTakePhoto;
    Button m_btnSelect;
    Button m_btnDelete;
    Button m_btnSetHead;
    GameObject m_goTakeBtns;
    GameObject m_goPhotoStatus;
    UILabel m_lblPhotoCount;
    UILabel m_lblPhotoNull;
    UIScrollView m_scrollView;
    UITexture m_texBigPhoto;
    GameObject m_goLoading;
    protected override void Init()
    {
        m_btnTakePhoto = FindComponent<Button>("BtnTakePhoto");
        m_btnTakePhoto.onClick += ClickbtnTakePhoto;
        m_btnSelect = FindComponent<Button>("BtnSelect");
        m_btnSelect.onClick += ClickbtnSelect;
        m_btnDelete = FindComponent<Button>("BtnDelete");
        m_btnDelete.onClick += ClickbtnDelete;
        m_btnSetHead = FindComponent<Button>("BtnSetHead");
        m_btnSetHead.onClick = OnClickSetHead;
        m_btnMask = FindComponent<Button>("PCViewMask");
        m_btnMask.onClick = ClickMask;
        m_goTakeBtns = FindTransform("GoTakeBtns").gameObject;
        m_goPhotoStatus = FindTransform("GoBigPhotoStatus").gameObject;
        m_lblPhotoCount = FindComponent<UILabel>("LblPhotoCount");
        m_lblPhotoNull = FindComponent<UILabel>("LblPhotoNull");
        m_scrollView = FindComponent<UIScrollView>("BigPhotoList");
        m_texBigPhoto = FindComponent<UITexture>("BigTex");
        m_goLoading = FindTransform("ImgLoading").gameObject;

        FindComponent<UILabel>("LblMyPhoto").text = "我的照片";
        // Object GoMyHead0 gets position 1, GoMyHead1 position 2 and so on, so list index i always
        // holds the slot keyed i + 1.
        for (int i = 0; i < MAX_PHOTO; i++)
        {
            PersonPhotoItem tmpItem = new PersonPhotoItem(FindTransform("GoMyHead" + i).gameObject);
            tmpItem.SetPos(i + 1);
            listPhotoItem.Add(tmpItem);
        }
    }

    /// <summary>
    /// The list is emptied because Init refills it each time the view is built.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        listPhotoItem.Clear();
    }

    /// <summary>
    /// On open, refreshes every thumbnail, the count label, the large photo, the highlight and the
    /// scroll position, and finally closes WaitingView.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        for (int i = 0; i < MAX_PHOTO; i++)
        {
            listPhotoItem[i].UpdatePhotoTex();
        }
        m_lblPhotoCount.text = Singleton<PersonCenterModule>.Instance.curPhotoIndex + "/" + MAX_PHOTO;
        UpdateBigPhoto();
        UpdateSelect();
        m_scrollView.UpdatePosition();
        Singleton<WaitingView>.Instance.CloseView();
    }
    /// <summary>
    /// Hides the popup buttons and releases a large texture this view loaded before the view
    /// closes.
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        ShowTakeBtns(false);
        DestroyBigTex();
    }


    /// <summary>
    /// Like the take, select and delete handlers, this hides the popup buttons first and then acts
    /// only when curPhotoPid is the viewer's own pid.
    /// </summary>
    private void OnClickSetHead(GameObject go)
    {
        ShowTakeBtns(false);
        if (Singleton<PersonCenterModule>.Instance.curPhotoPid != World.pid)
            return;
        Singleton<PersonCenterModule>.Instance.SetHeadUrl();
    }


    private void ClickMask(GameObject go)
    {
    }

    private void ClickbtnTakePhoto(GameObject go)
    {
        ShowTakeBtns(false);
        if (Singleton<PersonCenterModule>.Instance.curPhotoPid != World.pid)
            return;
        Com.SDK.SDKManager.takePhoto("myHead.jpg", Com.SDK.TakePhotoType.PersonCenter);
    }

    private void ClickbtnSelect(GameObject go)
    {
        ShowTakeBtns(false);
        if (Singleton<PersonCenterModule>.Instance.curPhotoPid != World.pid)
            return;

        // In the Windows editor, a random integer from 1 to 11 (Random.Range excludes the upper
        // int bound) builds a test URL that is passed straight to UpdateMyHead; on other platforms
        // the SDK's takeSave is used instead.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
			int num = UnityEngine.Random.Range(1,12);
            string tmpUrl = string.Format("http://photos.example/heads/head{0}.png",num);
            Singleton<PersonCenterModule>.Instance.UpdateMyHead(tmpUrl);
        }
        else
        {
            Com.SDK.SDKManager.takeSave("myHead.jpg", Com.SDK.TakePhotoType.PersonCenter);
        }
    }
    private void ClickbtnDelete(GameObject go)
    {
        ShowTakeBtns(false);
        if (Singleton<PersonCenterModule>.Instance.curPhotoPid != World.pid)
            return;
        // An empty URL passed to UpdateMyHead is how the current photo is deleted.
        Singleton<PersonCenterModule>.Instance.UpdateMyHead("");
    }

    public void UpdateSelectBigPhoto()
    {
        UpdateBigPhoto();
        UpdateSelect();
    }

    public void UpdateSelect()
    {
        for (int i = 0; i < MAX_PHOTO; i++)
        {
            listPhotoItem[i].Select(Singleton<PersonCenterModule>.Instance.curPhotoIndex);
        }
        // Shows the one-based index over MAX_PHOTO, for example "2/3".
        m_lblPhotoCount.text = Singleton<PersonCenterModule>.Instance.curPhotoIndex + "/" + MAX_PHOTO;
    }

    /// <summary>
    /// When shown, delete and set-head appear only if the current slot has a URL, and the panel's y
    /// is 320 - 160 × index: index 1 gives 160, 2 gives 0 and 3 gives -160. When hidden, the
    /// position is left as it was. The flag is mirrored into PersonCenterModule either way.
    /// </summary>
    public void ShowTakeBtns(bool isShow)
    {
        if (isShow)
        {
            string tmpUrl = Singleton<PersonCenterModule>.Instance.myPhotoDic[Singleton<PersonCenterModule>.Instance.curPhotoIndex];
            if (string.IsNullOrEmpty(tmpUrl))
            {
                m_btnDelete.SetActive(false);
                m_btnSetHead.SetActive(false);
            }
            else
            {
                m_btnDelete.SetActive(true);
                m_btnSetHead.SetActive(true);
            }
            m_goTakeBtns.transform.localPosition = new Vector3(250f, 320f + Singleton<PersonCenterModule>.Instance.curPhotoIndex * -160f, 0f);
        }
        Singleton<PersonCenterModule>.Instance.isTakeBtnShow = isShow;
        m_goTakeBtns.SetActive(isShow);
    }

    /// <summary>
    /// pos is one-based: pos 2 refreshes listPhotoItem[1], and any value outside 1 to Count is
    /// ignored.
    /// </summary>
    public void UpdatePhotoByPos(int pos)
    {
        if (pos < 1 || pos > listPhotoItem.Count)
            return;
        listPhotoItem[pos - 1].UpdatePhotoTex();
        UpdateBigPhoto();
    }

    public void UpdateBigPhoto()
    {
        if (m_texBigPhoto == null)
            return;
        // This is the small-photo URL; it becomes the large-photo URL only after the cache lookup
        // below.
        string url  = Singleton<PersonCenterModule>.Instance.GetCurPhothUrl();
        m_goPhotoStatus.SetActive(false);
        if (string.IsNullOrEmpty(url))
        {
            DestroyBigTex();
            m_strTmpBigUrl = "";
            m_lblPhotoNull.gameObject.SetActive(true);
        }
        else
        {
            // As with thumbnails, the status marker appears only for the viewer's own photo when
            // its status is anything other than 1.
            if (Singleton<PersonCenterModule>.Instance.photoStatusDic[Singleton<PersonCenterModule>.Instance.curPhotoIndex] != 1 && Singleton<PersonCenterModule>.Instance.curPhotoPid == World.pid)
                m_goPhotoStatus.SetActive(true);

            // Nothing is reloaded when the same URL is requested and a texture is already shown.
            if (m_strTmpBigUrl == url && m_texBigPhoto.mainTexture != null)
                return;
            m_strTmpBigUrl = url;
            DestroyBigTex();
            // A cached small texture is shown at once while the large one loads; isBig = false
            // marks it as not loaded by this view, so DestroyBigTex leaves it alone.
            Texture2D tempTex2D = AssetManager.Instance.GetHeadFromCache(url) as Texture2D;
            if (tempTex2D != null)
            {
                m_texBigPhoto.mainTexture = tempTex2D;
                isBig = false;
            }
            m_lblPhotoNull.gameObject.SetActive(false);
            url = PersonCenterModule.GetBigPhotoUrl(url);

            Singleton<WaitingView>.Instance.OpenView();
            // The editor loads through LoadHead; devices use LoadImageNoCache, whose textures this
            // view destroys itself.
            if(Application.platform == RuntimePlatform.WindowsEditor)
            {
                AssetManager.Instance.LoadHead(url, delegate(UnityEngine.Object obj)
                {
                    Texture2D tex = obj as Texture2D;
                    m_texBigPhoto.mainTexture = tex;
                    isBig = true;
                    Singleton<WaitingView>.Instance.CloseView();
                });
            }
            else
            {
                // Snapshot of the URL for this request, compared in the callback against
                // m_strTmpBigUrl, which later calls may change.
                string reqUrl = m_strTmpBigUrl;
                AssetManager.Instance.LoadImageNoCache(url, delegate(UnityEngine.Object obj)
                {
                    Texture2D tex = obj as Texture2D;
                    // A newer request has replaced this one, so the texture is destroyed instead
                    // of shown, and the waiting view is still closed.
                    if (m_strTmpBigUrl != reqUrl)
                    {
                        if (tex != null)
                            UnityEngine.Object.Destroy(tex);
                        Singleton<WaitingView>.Instance.CloseView();
                        return;
                    }
                    // The previous large texture is released unless the callback returned that
                    // same object.
                    if (m_texBigPhoto.mainTexture != tex)
                        DestroyBigTex();
                    m_texBigPhoto.mainTexture = tex;
                    isBig = true;
                    Singleton<WaitingView>.Instance.CloseView();
                });
            }

        }
    }
    /// <summary>
    /// Destroys the shown texture only when one is set, the platform is not the Windows editor, and
    /// isBig says it came from a large-photo load rather than the shared cache.
    /// </summary>
    void DestroyBigTex()
    {
        if (m_texBigPhoto.mainTexture == null)
            return;

        if(Application.platform == RuntimePlatform.WindowsEditor)
            return;

        if (isBig)
        {
            UnityEngine.Object.Destroy(m_texBigPhoto.mainTexture);
            m_texBigPhoto.mainTexture = null;
        }
    }

    /// <summary>
    /// True while m_texBigPhoto holds a texture delivered by a large-photo load callback, and false
    /// after a cached small texture is shown.
    /// </summary>
    bool isBig = false;
    List<PersonPhotoItem> listPhotoItem = new List<PersonPhotoItem>();
}
