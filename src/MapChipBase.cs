/*
 * Base component for a map chip that records its grid cell, chip id and type, and offers
 * comparison helpers against given values. Unity's visibility callbacks toggle enabled, so
 * per-frame work is switched off while no camera sees the object's renderer.
 */
using UnityEngine;

public class MapChipBase : MonoBehaviour
{
	protected const float CHIP_WIDTH = 100.0f;
	protected const float CHIP_HEIGHT = -100.0f;
	
	protected int positionX = 0;
	protected int positionY = 0;
	protected int mapChipId;
	protected int type = 0;
	
	public int x
	{ get { return positionX; } }
	
	public int y
	{ get { return positionY; } }
	
	public int baseMapChipId
	{ get { return mapChipId; } }
	
	private void OnBecameVisible ()
	{
		enabled = true;
	}
	
	private void OnBecameInvisible ()
	{
		enabled = false;
	}
	
	public bool isPosition (ref int _x, ref int _y)
	{
		return ((positionX == _x) && (positionY == _y));
	}
	
	public bool isPositionAndType (ref int _x, ref int _y, ref int _type)
	{
		return ((positionX == _x) && (positionY == _y) && (type == _type));
	}
	
	public bool isType (ref int _type)
	{
		return (type == _type);
	}
	
	/// <summary>
	/// The range is half-open on both axes: with _x=2 and _dx=5, columns 2, 3 and 4 match and
	/// column 5 does not.
	/// </summary>
	public bool isPositionRange (ref int _x, ref int _y, ref int _dx, ref int _dy)
	{
		return ((_x <= positionX && positionX < _dx) && (_y <= positionY && positionY < _dy));
	}
}
