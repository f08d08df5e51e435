/*
 * Each frame sets color as _FlashColor on the sprite atlas's material and alternates the sprite's
 * depth.
 */
using UnityEngine;

/// <summary>
/// 指定したスプライトの白を、指定した色に置き換える。
/// 重ねる順番等によって上手く置き換えられないので、Updateで色を置き換えるようにした。
/// 子Spriteがある場合は、shaderをDefaultにしないと上手く置き換えられない模様。
/// </summary>
[RequireComponent(typeof (UIWidget))]
public class WhiteColorWrapper : MonoBehaviour
{
	UIAtlas atlas;
	UISprite sprite;
	
	int org_depth;

	public Color color = Color.white;

	bool flip = true;

	void Start()
	{
		sprite = GetComponent<UISprite>();
		atlas = sprite.atlas;
		org_depth = sprite.depth;
	}

	void Update()
	{
		// flip starts true and is inverted before the test, so the first frame uses org_depth + 1
		// and the next uses org_depth, alternating after that.
		sprite.depth = !(flip = !flip) ? org_depth + 1 : org_depth;
		if (atlas.spriteMaterial.HasProperty("_FlashColor"))
			atlas.spriteMaterial.SetColor("_FlashColor", color);
	}
}
