// Stand-in for the SmartBeat crash reporter: keeps the user id, the enabled flag and the extra data; sends nothing.
using System.Collections.Generic;

namespace SmartBeat
{
	public static class SmartBeat
	{
		public static string UserId { get; private set; }
		public static bool Enabled { get; private set; }
		public static readonly Dictionary<string, string> ExtraData = new Dictionary<string, string>();

		public static void setUserId(string userId) { UserId = userId; }
		public static void enable() { Enabled = true; }
		public static void addExtraData(string key, string value) { ExtraData[key] = value; }
	}
}
