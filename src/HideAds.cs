/*
 * Deactivates its object when ads are not passed or absent, unless native ads exist.
 */
using UnityEngine;
using BelteLio.Ads;

public class HideAds : MonoBehaviour
{
	void Start()
	{
		if (!SELVADORAds.IsPass || !SELVADORAds.IsHaveAds)
		{
			if (!SELVADORAds.IsHaveNative)
			{

				gameObject.SetActive(false);
			}
		}

	}
}
