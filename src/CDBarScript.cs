/*
 * Shows a cooldown bar for its owner: each frame it reads the owner's current and maximum
 * cooldown, hides the bars while cooldown is zero, and otherwise scales the root bar's width to
 * the remaining fraction.
 */
using UnityEngine;

public class CDBarScript : MonoBehaviour
{
	public PlayerScript owner;
	private float cdBarSpriteMaxScale;
	public GameObject goBars;
	public GameObject goRootBar;
	Transform goTransformRootBar;

	void Start()
	{
		goBars.SetActive(false);
		goTransformRootBar = goRootBar.transform;
		cdBarSpriteMaxScale = goTransformRootBar.localScale.x;
	}

	void Update()
	{
		float cd = owner.GetCD();
		float maxCd = owner.GetMaxCD();

		bool barsActive = goBars.activeSelf;
		if (cd == 0)
		{
			if (barsActive)
			{
				goBars.SetActive(false);
			}
		}
		else
		{
			if (!barsActive)
			{
				goBars.SetActive(true);
			}

			Vector3 previousScale = goTransformRootBar.localScale;
			// Example: cd 1.5 of maxCd 3 gives 0.5, so the bar is half the width it had in Start.
			float percentage = cd / maxCd;
			goTransformRootBar.localScale = new Vector3(percentage * cdBarSpriteMaxScale, previousScale.y, previousScale.z);
		}
	}
}
