using UnityEngine;

/// <summary>
/// テスト用のスクリプト
/// 一応テスト用に使ってるけどもうまともなプログラムが動くようになった
/// </summary>
public class TestScript : MonoBehaviour {
  // Use this for initialization
  void Start () {
  
  }
  
  // Update is called once per frame
  void Update () {
  }
}
