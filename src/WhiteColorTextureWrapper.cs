/*
 * After each frame's updates, while isActive, writes color to the UITexture material's
 * _FlashColor, skipping materials that lack that property.
 */
using UnityEngine;

/// <summary>
/// 指定したテクスチャの白を、指定した色に置き換える
/// </summary>
public class WhiteColorTextureWrapper : MonoBehaviour
{
	UITexture texture;
	
	public bool isActive = true;

	public Color color = Color.white;

	void Start()
	{
		texture = GetComponent<UITexture>();
	}

	void LateUpdate()
	{
		if (isActive && texture.material.HasProperty("_FlashColor"))
			texture.material.SetColor("_FlashColor", color);
	}
}
