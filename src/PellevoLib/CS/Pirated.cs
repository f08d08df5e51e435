/*
 * Reports whether the running build passes the engine's genuine check, and gives false where the
 * check is unavailable.
 */
using UnityEngine;

namespace PellevoLib.CS
{
	/// <summary>不正にコピーされたアプリでないかを調べます。</summary>
	public static class Pirated
	{
		/// <summary>エンジンがビルドの改変の有無を調べられて、改変が無い時だけ true です。</summary>
		public static bool checkReady()
		{
			return Application.genuineCheckAvailable && Application.genuine;
		}
	}
}
