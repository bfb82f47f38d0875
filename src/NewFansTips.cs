/*
 * Shows a tip bar for new fans on an existing object. Show hides the bar for a count of 0 and
 * otherwise shows the count in a localized text. Clicking the tip opens FriendView on the fans
 * tab. Closing the tip sends a request to clear the new-fans state and hides the bar.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class NewFansTips
{
    GameObject go;

    UILabel lblNewFanseTips;
    Button btnNewFansTips;
    Button btnCloseNewFansTips;

    public NewFansTips(GameObject go)
    {
        this.go = go;
        // The bar stays hidden until Show is called with a count above zero.
        go.SetActive(false);

        btnNewFansTips = go.transform.FindChild("btnNewFansTips").GetComponent<Button>();
        lblNewFanseTips = btnNewFansTips.transform.FindChild("lblNewFanseTips").GetComponent<UILabel>();

        btnCloseNewFansTips = go.transform.FindChild("btnCloseNewFansTips").GetComponent<Button>();

        btnNewFansTips.onClick = (g) =>
        {
            Singleton<FriendView>.Instance.SetOpenTab(FriendType.Fans);
            Singleton<FriendView>.Instance.OpenView();
            go.SetActive(false);
        };

        btnCloseNewFansTips.onClick = (g) =>
        {
            // The bar is hidden right away, without waiting for the server's reply.
            Singleton<FriendControl>.Instance.Send1617_RequestDeleteNew();
            go.SetActive(false);
        };
    }
    public void Show(uint num)
    {
        if (num == 0)
        {
            go.SetActive(false);
            return;
        }

        lblNewFanseTips.text = TLanguage.GetContent(240268,num.ToString());
        go.SetActive(true);
    }
}
