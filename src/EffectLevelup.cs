using UnityEngine;

/// <summary>
/// No behaviour yet. All three methods are empty.
/// </summary>
public class EffectLevelup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
	}
}
