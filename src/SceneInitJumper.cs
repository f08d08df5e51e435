/*
 * When enabled, reads the configuration, then loads the scene named in SceneName if one is set.
 */
using UnityEngine;

public class SceneInitJumper : MonoBehaviour {

	public string SceneName;

	// Use this for initialization
	void OnEnable()
  {
    // コンフィグの読み込みを確実に行う
    Configure.Get("dummy");

    if (!string.IsNullOrEmpty(SceneName))
    {
      Application.LoadLevel(SceneName);
    }
  }
}
