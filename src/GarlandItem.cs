/*
 * Displays one garland entry cloned from a template object. SetData picks the icon and two edge
 * sprites from TGarland by id, records whether the garland belongs to the viewer, and then calls
 * SetState to decide the lock, mask, button and label. Clicking the wear button sends the stored
 * state and id to PlantModel.WearGarland. GarlandData is a class, so the item keeps the caller's
 * object, and SetState also writes the new state into it.
 */
using System;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;
public class GarlandItem : ItemView
{
    public GarlandData garlandData = new GarlandData();

    private UISprite garlandIcon;
    private UISprite garlandEdge1;
    private UISprite garlandEdge2;
    private GameObject Lock;
    private UILabel lblLock;
    private UISprite spMask;
    private Button btnWear;

    private bool isMyGarland = false;
    /// <summary>
    /// The clone is parented beside the template, with unit scale and the template's local
    /// position; FillNameData must run before the name-based child lookups that follow.
    /// </summary>
    public GarlandItem(GameObject go)
    {
        transform = UnityEngine.Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;
        FillNameData(transform);
        garlandIcon = FindComponent<UISprite>("GarlandIcon");
        garlandEdge1 = FindComponent<UISprite>("GarlandEdge1");
        garlandEdge2 = FindComponent<UISprite>("GarlandEdge2");
        Lock = FindTransform("Lock").gameObject;
        lblLock = FindComponent<UILabel>("LblLock");
        spMask = FindComponent<UISprite>("ItemMask");
        btnWear = FindComponent<Button>("BtnWear");
        btnWear.onClick = ClickBtnWear;
    }

    public void SetData(GarlandData data , bool myGarland)
    {
        garlandIcon.spriteName = TGarland.GetGarlandByID(data.id);
        garlandEdge1.spriteName = TGarland.GetGarlandEdgeByID(data.id, 0);
        garlandEdge2.spriteName = TGarland.GetGarlandEdgeByID(data.id, 1);

        isMyGarland = myGarland;
        garlandData = data;
        SetState(data.state);
        this.SetActive(true);
    }
    public void SetItemPos(float x , float y)
    {
        this.transform.localPosition = new Vector2(x, y); 
    }
    
    public void SetState(byte state)
    {
        // The lock shows when state is 0 or the garland is not the viewer's, the mask only at
        // state 0, and the wear button only for the viewer's own garland with a nonzero state.
        // Example: an own garland at state 2 hides the lock and mask, shows the button and gets
        // the state-2 button text.
        Lock.SetActive(state == 0 || !isMyGarland);
        NGUITools.SetActive(spMask,state == 0);
        btnWear.SetActive(state != 0 && isMyGarland);
        garlandData.state = state;
        if(isMyGarland)
        {
            if(state == 1)
                btnWear.label.text = "穿戴";
            else if(state == 2)
                btnWear.label.text = "卸下";
            else
                lblLock.text = "等级" + TGarland.GetOpenLevelByID(garlandData.id) + "解锁";
        }
        else
        {
            if(state == 1 || state == 2)
            {
                lblLock.text = "已解锁";
            }
            else
            {
                lblLock.text = "等级" + TGarland.GetOpenLevelByID(garlandData.id) + "解锁";
            }
        }
    }

    void ClickBtnWear(GameObject go)
    {
        byte state = garlandData.state;
        uint id = garlandData.id;
        Singleton<PlantModel>.Instance.WearGarland(state,id);
    }
}
