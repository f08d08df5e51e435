/*
 * Holds one cut-in's texts, target object name, follow-up URL and pose; Dict is a shared static
 * table keyed by string.
 */
using System.Collections.Generic;
using SLua;

[CustomLuaClass]
public class SpecialCutinOption
{
	public string Id;
	public string Title;
	public string Message;
	public string MoveTo;
	public string NextUrl;
	public int Pose = 1;

	public SpecialCutinOption()
	{
	}

	public static Dictionary<string, SpecialCutinOption> Dict = new Dictionary<string, SpecialCutinOption>();
}
