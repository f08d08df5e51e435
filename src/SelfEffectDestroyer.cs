using UnityEngine;

public class SelfEffectDestroyer : MonoBehaviour {

  public int total_frame = 30;
  private float destroyTime = 1f;
  float startTime = 0f;

  // Use this for initialization
  void Start () {
    startTime = Time.time;
    // This assumes 30 frames per second: total_frame 30 gives 1 second, and 45 gives 1.5.
    destroyTime = total_frame / 30f;
  }
  
  // Update is called once per frame
  void Update () {
    if(startTime + destroyTime < Time.time)
    {
      Destroy(this.gameObject);
    }
	}
}
