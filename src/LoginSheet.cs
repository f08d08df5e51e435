/*
 * A named sheet that owns a list of bonuses, with a static string-keyed dictionary of sheets
 * shared across the whole type.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginSheet
{
	public string Id;
	public string Name;
	public List<LoginBonus> Bonuses;

	public static Dictionary<string, LoginSheet> Dict;
}
