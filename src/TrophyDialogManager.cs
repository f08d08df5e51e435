/*
 * Extends the general dialog manager with a MaxSoul label.
 */
using UnityEngine;

public class TrophyDialogManager : GeneralDialogManager
{
	public UILabel MaxSoul;
}
