/*
 * Response data for login bonuses, held as two flat arrays of nested element types, one for sheets
 * and one for bonuses, plus a HasBonus flag. Unlike LoginBonus, a bonus element keeps its Action
 * as a plain int and adds an item name.
 */
using UnityEngine;

public class LoginBonusResult {
	public class LoginSheetElement
	{
		public string SheetId;
		public string Name;
		public int Bonuses;
	}

	public LoginSheetElement[] LoginSheets;

	public class BonusElement
	{
		public int Id;
		public string SheetId;
		public int Action;
		public string ItemName;
	}
	public BonusElement[] Bonuses;
	public bool HasBonus;
}
