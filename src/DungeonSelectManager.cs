using UnityEngine;

/// <summary>
/// No behaviour yet. Both methods are empty.
/// </summary>
public class DungeonSelectManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
