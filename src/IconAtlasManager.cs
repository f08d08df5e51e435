/*
 * A generic singleton for each type that holds icon atlases and survives scene loads. Awake
 * publishes Instance and Start sets isLoad. OnDestroy clears Instance only if it still points at
 * this object.
 */
using UnityEngine;

/// <summary>
/// アイコンのアトラスを持つ、シーンをまたいで1つのマネージャー。Start で使えるようになる（isLoad）。
/// </summary>
public abstract class IconAtlasManager<T> : MonoBehaviour where T : IconAtlasManager<T> {

	public static T Instance { get; private set; }

	public UIAtlas[] atlases = new UIAtlas[0];
	public bool isLoad;

	protected void Awake() {
		Instance = (T)this;
		DontDestroyOnLoad(gameObject);
	}

	protected void Start() {
		isLoad = true;
	}

	protected void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
	}

	/// <summary>spriteName を持つ最初のアトラス。無ければ null</summary>
	public UIAtlas GetAtlas(string spriteName) {
		// Atlases are tried in array order, and null entries are skipped.
		foreach (var atlas in atlases) {
			if (atlas != null && atlas.GetSprite(spriteName) != null) {
				return atlas;
			}
		}
		return null;
	}
}
