/*
 * Keeps the scene's RogueDataManager as a static instance set in Awake, and exposes a shared
 * RandomXS generator. The generator is created on first access with seed 0 and count 0 unless
 * InitializeRandom was called earlier.
 */
using System;
using SLua;
using UnityEngine;

using RogueLib.Random;

namespace RogueLib
{
	[CustomLuaClass]
	public class RogueDataManager : MonoBehaviour
	{
		public RogueDataManager()
		{

		}

		////////////////////////////////////////////////////////////////
		// instance

		private static RogueDataManager instance = null;
		public static RogueDataManager Instance {
			get { return instance; }
		}

		RandomXS randLib;

		public static RogueLib.Random.RandomXS Random {
			get {
				if (instance.randLib == null) instance.InitializeRandom();
				return instance.randLib;
			}
		}

		void Awake()
		{
			instance = this;
		}

		public RogueLib.Random.RandomXS InitializeRandom(int seed = 0, int count = 0)
		{
			randLib = new RogueLib.Random.RandomXS(seed, count);
			return randLib;
		}
	}
}
