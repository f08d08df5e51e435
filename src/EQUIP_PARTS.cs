/// <summary>
/// Equipment shown on the player's sprite (PlayerDispManager.SetEquip); 1 is the plain weapon.
/// </summary>
public enum EQUIP_PARTS
{
	WEAPON = 1,
}
