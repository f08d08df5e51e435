/*
 * Holds the one command queue that the Helper methods fill, reached through a static instance that
 * each Awake overwrites, so the most recently woken component wins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RogueLib {
	// シングルトン
	public class CommandQueueManager : MonoBehaviour {
		// ***** singleton processing *****

		private static CommandQueueManager instance;

		/// <summary>
		/// Public so Helper can enqueue onto it and also replace it outright.
		/// </summary>
		[HideInInspector]
		public Queue<COMMAND.DATA> commandQueue = new Queue<COMMAND.DATA>();

		//-----------------------------------------
		// プロパティ
		//-----------------------------------------
		public static CommandQueueManager Instance {
			get {
				return instance;
			}
		}

		//-----------------------------------------
		// 非公開メソッド
		//-----------------------------------------
		void Awake () {
			instance = this;
		}

		//-----------------------------------------
		// パブリックメソッド
		//-----------------------------------------
		public void ClearCommandQueue() {
			commandQueue.Clear();
			// TrimExcess after Clear releases spare capacity, which Helper.ClearBuffer, clearing
			// only, does not do.
			commandQueue.TrimExcess();
		}
	}
}
