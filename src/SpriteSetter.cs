using UnityEngine;

[ExecuteInEditMode]
public class SpriteSetter : MonoBehaviour {

  public string namePrefix = "effect_dungeon_in";
  public float animationNo = 0;
  public bool isLoop = false;
  private int now_no;

  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
    // The float is truncated so it can be animated: 3.7 shows namePrefix followed by "03".
    var no = (int)animationNo;
    if (now_no != no)
    {
      now_no = no;
      gameObject.GetComponent<UISprite>().spriteName = namePrefix + now_no.ToString("D2");
    }
  }
}
