/*
 * Wraps one vote option row cloned from a template object. The clone joins the template's parent
 * at the same local position with unit scale, and the constructor looks up its choice button,
 * label, selection image, highlight, result bar and percent label. Setters fill in the text, bar
 * and percent, and getters hand the parts to the caller.
 */
using System;
using UnityEngine;
using Com.Data;

public class VoteItem:ItemView
{
    private Button btnChoice;
    private UILabel lblChoice;
    private GameObject img;
    private GameObject btn;

    private UISlider bar;
    private UILabel lblPercent;
    

    private GameObject highlight;


    public VoteItem(GameObject go)
    {
        transform = UnityEngine.Object.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;

        FillNameData(transform);

        btnChoice = this.FindComponent<Button>("BtnChoice");
        lblChoice = this.FindComponent<UILabel>("LblChoice");
        img = btnChoice.FindChild("imgSelect").gameObject;
        btn = btnChoice.gameObject;

        highlight = btnChoice.FindChild("highlight").gameObject;

        bar = this.FindComponent<UISlider>("ScrollBarChoice");
        lblPercent = this.FindComponent<UILabel>("LblPercent");
    }

    public void SetPos(Vector2 pos)
    {
        transform.localPosition = pos;
    }

    public void SetData(string s)
    {
        lblChoice.text = s;
    }

    public Button GetChoiceButton()
    {
        return btnChoice;
    }

    public GameObject GetImg()
    {
        return img;
    }

    public GameObject GetButton()
    {
        return btn;
    }

    public void SetBarSize(float i)
    {
        bar.value = i;
    }

    public UISlider GetBar()
    {
        return bar;
    }

    public void SetPercent(int p)
    {
        // Appends a percent sign to the whole number, so 42 shows as "42%".
        lblPercent.text = Convert.ToString(p) + "%";
    }

    public UILabel GetPercent()
    {
        return lblPercent;
    }

    public GameObject GetHighlight()
    {
        return highlight;
    }
}
