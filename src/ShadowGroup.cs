/*
 * Shows a single click-marker effect at a hit position, loading and instantiating it on the first
 * call and afterwards only moving it. It can also be shown or hidden.
 */
using UnityEngine;

/// 群英会
public class ShadowGroup : MonoBehaviour
{
	GameObject clickEffect = null;
	bool isLoadEffect = false;
	
	void LateUpdate()
	{ 
	}
	
	void ClickEffect(Vector3 hitpos)
	{
		if (clickEffect == null)
		{
			if (!isLoadEffect)
			{
				// The flag is set before loading, so at most one load is ever attempted. If that
				// load leaves clickEffect null, later calls do nothing.
				isLoadEffect = true;
				GameObject effect = ResManager.Instance.Load("AssetBundle/Effect/miaozhunquan_1", null) as GameObject;
				clickEffect = GameObject.Instantiate(effect) as GameObject;
				clickEffect.transform.position = hitpos;
				// Keeps the marker alive across scene loads.
				GameObject.DontDestroyOnLoad(clickEffect);
			}
		}
		else
		{
			// Later calls reuse the same instance and only move it.
			clickEffect.transform.position = hitpos;
		}
	}
	
	void SetClickEffectVisible(bool flag)
	{
		// Calls made before the effect exists are ignored.
		if (clickEffect == null) { return; }
		if (flag)
		{ 
			// The active state is changed only when it differs from the request.
			if (!clickEffect.gameObject.activeInHierarchy)
			{
				clickEffect.gameObject.SetActive(true);
			}
		}
		else
		{
			if (clickEffect.gameObject.activeInHierarchy)
			{
				clickEffect.gameObject.SetActive(false);
			}
		}
	}
}
