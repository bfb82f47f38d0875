/*
 * Clones a template row beside the original and fills its member label plus numbered content
 * lines, each line shown with its matching bullet sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Data;

public class FamilyDescItem : ItemView
{

    UILabel LblMember;

    public FamilyDescItem(GameObject go)
    {
        // The clone is given the template's parent so it sits in the same container; the template
        // itself is not changed.
        transform = (GameObject.Instantiate(go) as GameObject).transform;
        transform.parent = go.transform.parent;
        FillNameData(transform);

        LblMember = FindComponent<UILabel>("LblMember");
    }

    public void SetItem(string lblMember, List<string> listContent)
    {
        LblMember.text = lblMember;
		// The loop runs only while the list holds fewer than four entries. Three entries fill
		// LblContent1 to LblContent3, and a list of four or more shows none.
		for (int i = 0; i < listContent.Count && listContent.Count < 4; i++)
		{
			UILabel lbl = FindComponent<UILabel>(string.Format("LblContent{0}", i + 1));
			lbl.text = listContent[i];
			NGUITools.SetActive (lbl, true);
			NGUITools.SetActive (FindComponent<UISprite> (string.Format ("ImgPoint{0}", i + 1)), true);
		}
    }
}
