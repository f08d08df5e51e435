using UnityEngine;
using PellevoLib;
using PellevoLib.CS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;


/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class BuyTicketButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
