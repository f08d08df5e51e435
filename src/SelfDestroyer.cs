using UnityEngine;

public class SelfDestroyer : MonoBehaviour {

  public float destroy_time = 3f;
  float startTime = 0f;

  // Use this for initialization
  void Start () {
  }
  
  void OnEnable()
  {
    startTime = Time.time;
  }

  // Update is called once per frame
  void Update () {
    if (startTime == 0f)
    {
      return;
    }

    // Time.time follows timeScale, so a timeScale of zero also holds off the destroy.
    if (startTime + destroy_time < Time.time)
    {
      Destroy(this.gameObject);
    }
	}
}
