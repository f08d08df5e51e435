using UnityEngine;

/// <summary>
/// Toggles the equipped marker of a fang button; _activeSprite must be assigned or both calls
/// throw.
/// </summary>
public class FangButton : MonoBehaviour {

  public GameObject _activeSprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

  public void SetEquip()
  {
    this._activeSprite.SetActive(true);
  }

  public void UnsetEquip()
  {
    this._activeSprite.SetActive(false);
  }
}
