/*
 * Plain data record for one bonus: an id, the id of its sheet, and a present command.
 */
using UnityEngine;

public class LoginBonus {
	public int Id;
	public string SheetId;
	public UserData.PresentCommand Action;

}
