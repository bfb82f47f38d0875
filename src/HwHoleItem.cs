/*
 * Shows one hole slot of a material panel and lets the player take the material back out of it.
 * Awake caches the icon, background and get-back children and hides them. A caller gives the slot
 * its index with SetIndex before calling UpdateHole, because curIndex starts at 0. UpdateHole then
 * asks DecorationModel which material sits at that index and shows or hides the children. A click
 * on a filled slot asks DecorationModel to delete the material at that index.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;

/// <summary>
/// 纹章ViewItem
/// </summary>
public class HwHoleItem : MonoBehaviour
{
    public int curIndex = 0;
    /// <summary>
    /// Zero means empty. Only UpdateHole sets this, so clicks act on the id from the last refresh.
    /// </summary>
    public int curItemId = 0;

    private Transform myTran;
    private UISprite m_spIcon;
    private GameObject m_goIconBg;
    private GameObject m_goGetBack;
    private Button m_btnItem;

    private void Awake()
    {
        myTran = transform;
        m_spIcon = transform.FindChild("ImgMIcon").GetComponent<UISprite>();
        m_spIcon.SetActive(false);
        m_goGetBack = transform.FindChild("ImgGetBack").gameObject;
        m_goGetBack.SetActive(false);
        m_goIconBg = transform.FindChild("ImgMIconBg").gameObject;
        m_goIconBg.SetActive(false);

        m_btnItem = transform.GetComponent<Button>();
        m_btnItem.onClick = ClickItem;
    }

    private void ClickItem(GameObject go)
    {
        // An empty slot ignores clicks, and so does a slot that UpdateHole has not yet refreshed.
        if (curItemId == 0)
            return;

        DecorationModel.Instance.DeleteMaterialsHole(curIndex);
    }

    public void SetIndex(int index)
    {
        curIndex = index;
    }

    public void UpdateHole()
    {
        curItemId = DecorationModel.Instance.GetHoleMaterialByIndex(curIndex);
        // Only ids above zero count as filled. Zero or a negative id hides all three images.
        if (curItemId > 0)
        {
            m_spIcon.SetActive(true);
            m_spIcon.spriteName = TItems.GetImgNameByID(curItemId);
            m_goGetBack.SetActive(true);
            m_goIconBg.SetActive(true);
        }
        else
        {
            m_spIcon.SetActive(false);
            m_goGetBack.SetActive(false);
            m_goIconBg.SetActive(false);
        }

    }
}
