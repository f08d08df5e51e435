using UnityEngine;
using RogueLib;

/// <summary>
/// Debug helper: adds the item named by this GameObject's own name.
/// </summary>
public class DebugAddItemButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		PlayerManager playerManager = PlayerManager.Instance;
		playerManager.setItemAdd(this.name);
	}
}
