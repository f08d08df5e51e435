using UnityEngine;

public class SelfDeactivator : MonoBehaviour {

  public float deactive_time = 3f;
  float startTime = 0f;

  // Use this for initialization
  void Start () {
    startTime = Time.time;
  }
  
  /// <summary>
  /// Restarts the timer on every enable, so a reused object gets the full deactive_time again.
  /// </summary>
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

    if (startTime + deactive_time < Time.time)
    {
      gameObject.SetActive(false);
    }
	}
}
