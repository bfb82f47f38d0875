/*
 * Attached to each flag cell clone. Awake caches the cell's icon and selection marker and sends a
 * click on the cell's Button to FamilyFlagView.SelectFlag, using the id stored by SetFlagId.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class FamilyFlagItem : MonoBehaviour {
    /// <summary>
    /// Stays 0 until SetFlagId runs; FamilyFlagView assigns ids starting at 1.
    /// </summary>
    int curId = 0;
    Transform myTran;
    UISprite m_spFlagIcon;
    GameObject m_goSelect;
    Button m_btnItem;
    void Awake()
    {
        myTran = transform;
        m_spFlagIcon = transform.FindChild("ImgFlag").GetComponent<UISprite>();
        m_goSelect = transform.FindChild("ImgFlagSelect").gameObject;
        myTran.GetComponent<Button>().onClick = onClickItem;
    }

    void onClickItem(GameObject go)
    {
        Singleton<FamilyFlagView>.Instance.SelectFlag(curId);
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void SetFlagId(int id)
    {
        curId = id;
        m_spFlagIcon.spriteName = FamilyModel.GetFamilyFlagIconName(id);
        m_goSelect.SetActive(false);
    }

    public void UpdateSelect(int selectId)
    {
        // Returns quietly when the marker has not been cached yet.
        if (m_goSelect == null)
            return;
        m_goSelect.SetActive(selectId == curId);
    }
}
