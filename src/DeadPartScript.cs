/*
 * Flings a randomly chosen body-part sprite with a random tilt and push, then returns the object
 * to the pool once its fade has finished. Init must run before Update, because Update reads the
 * fade script that Init fetches.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeadPartScript : MonoBehaviour
{
	Rigidbody2D rb;

	public Sprite[] allSprites;//in inspector
	private SpriteRenderer spriteRenderer;
	private SpriteRendererDisappearScript srDisappearScript;

	private List<Sprite> listSpritesToUse = new List<Sprite>();
	void Start()
	{

	}

	void Update()
	{
		if (srDisappearScript.HasFinished)
		{
			GamePoolableManager.Recycle(this.gameObject);
		}
	}

	public enum DeadPartType
	{
		orc,
		human,
	}

	public void Init(DeadPartType type)
	{
		// Components are fetched only on the first Init of a pooled object and reused after that.
		if (spriteRenderer == null)
		{
			spriteRenderer = this.GetComponent<SpriteRenderer>();
			rb = this.GetComponent<Rigidbody2D>();

			srDisappearScript = this.GetComponent<SpriteRendererDisappearScript>();
		}

		srDisappearScript.Init(10f, 7.0f);

		// Sprites are filtered by name; for example, type human keeps names containing "_human_".
		// If nothing matches, Range(0, 0) gives index 0 and the list access throws.
		string suffix = "_" + type.ToString() + "_";

		listSpritesToUse.Clear();
		foreach (Sprite sp in allSprites)
		{
			if (sp == null)
			{
				continue;
			}

			if (sp.name.Contains(suffix))
			{
				listSpritesToUse.Add(sp);
			}
		}

		int indexRandomLimbs = UnityEngine.Random.Range(0, listSpritesToUse.Count);
		spriteRenderer.sprite = listSpritesToUse[indexRandomLimbs];

		// Range(0, 101) excludes 101, so the tilt is a whole number from -50 to 50 degrees.
		float randomAngle = UnityEngine.Random.Range(0, 101) - 50;
		spriteRenderer.transform.localEulerAngles = new Vector3(0, 0, randomAngle);

		// Each axis gets a magnitude between 300 and 1000, and its sign is chosen by a
		// RandResult(50) roll.
		Vector2 randomForce = new Vector2(RandomHelper.GetRandomizedValueFromMinToMax(300, 1000) * (RandomHelper.RandResult(50) ? 1f : -1f),
										  RandomHelper.GetRandomizedValueFromMinToMax(300, 1000) * (RandomHelper.RandResult(50) ? 1f : -1f));
		rb.AddForce(randomForce);
	}
}
