/*
 * Holds one lazily created instance for each type argument T, in a static field of that closed
 * generic type.
 */
using System;

namespace PellevoLib.CS
{
	/// <summary>
	/// MonoBehaviour ではないクラスのシングルトンです。初めて呼ばれた時に作ります。
	/// コンストラクタは private でも構いません。
	/// </summary>
	public class Singleton<T> where T : class
	{
		static T instance;

		public static T Instance
		{
			get {
				if (instance == null) {
					// The true argument lets Activator use a non-public parameterless constructor.
					instance = (T)Activator.CreateInstance(typeof(T), true);
				}
				return instance;
			}
		}
	}
}
