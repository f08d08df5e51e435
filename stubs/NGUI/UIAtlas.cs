// Stands in for NGUI's UIAtlas and UISpriteData: the material an atlas's sprites share and the sprites it holds.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;

	/// <summary>The sprites the atlas holds.</summary>
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}

	/// <summary>The sprite of that name, or null when the atlas has none.</summary>
	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData sp in spriteList)
			if (sp.name == name) return sp;
		return null;
	}

	/// <summary>The names of the sprites that contain `match`, in order.</summary>
	public List<string> GetListOfSprites(string match)
	{
		List<string> list = new List<string>();
		foreach (UISpriteData sp in spriteList)
			if (string.IsNullOrEmpty(match) || sp.name.Contains(match)) list.Add(sp.name);
		return list;
	}
}
