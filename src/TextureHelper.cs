/*
 * Caches sprites by texture path and sprite name. The first request for a path loads every sprite
 * under it from Resources and indexes them by sprite name, and each later request for that path is
 * a dictionary lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureHelper {

	static Dictionary<string, Dictionary<string, Sprite>> dicSprites = new Dictionary<string, Dictionary<string, Sprite>>();
	static List<Sprite[]> listAllSprites = new List<Sprite[]>();
	public static Sprite GetSprite (string textureName, string spriteName) {

		// Si el padre esta vacio esto hara que recorra
		// todas las texturas, muy lento
		if (textureName.Length == 0) {
			throw new System.Exception("Si texturename es vacio, traera todos los sprites, muy lento");
		}

		if (!dicSprites.ContainsKey (textureName)) {

			Dictionary<string, Sprite> newDic = new Dictionary<string, Sprite> ();
			Sprite[] sprites = Resources.LoadAll<Sprite>(textureName);
			listAllSprites.Add (sprites);
			foreach (Sprite sprite in sprites) {

				// Dictionary.Add throws if two sprites in the same texture share a name.
				newDic.Add (sprite.name, sprite);
			}
			dicSprites.Add (textureName, newDic);
		}
			
		// A sprite name that is not in that texture throws KeyNotFoundException.
		return dicSprites [textureName] [spriteName];
	}
}
