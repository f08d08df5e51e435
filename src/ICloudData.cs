/*
 * Abstract contract for cloud-save backends: setup, shutdown, save and load.
 */
using UnityEngine;

public abstract class ICloudData {

	void Start () {
		Setup ();
	}
	public abstract void Setup ();
	public abstract void EndApplication ();
	public abstract void SaveState ();
	public abstract void LoadState ();
}
