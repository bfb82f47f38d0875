/*
 * Stores its own GameObject as the static UI root on Awake; GetParentObject returns mainui for
 * MainView and that root otherwise.
 */
using UnityEngine;

public class ViewTree : MonoBehaviour
{
	public static GameObject go;
	public static GameObject mainui;
    public static GameObject defaultui;
	
	void Awake()
	{
		go = gameObject;
	}

	public static GameObject GetParentObject(ViewType type= ViewType.BottomView)
	{
		switch (type)
		{
		case ViewType.MainView:
            {
                return mainui;
            }
		}
		return go;
	}
}
