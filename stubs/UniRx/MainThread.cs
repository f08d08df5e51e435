// Stand-in for UniRx's main-thread scheduling (MainThreadDispatcher, Delay): delayed values wait game time and are passed on from the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
	public static partial class Observable
	{
		/// <summary>Passes each value and the completion on dueTime later in game time; an error at once.</summary>
		public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
		{
			return Create<T>(o => {
				var pending = new List<IDisposable>();
				var subscription = source.Subscribe(new AnonymousObserver<T>(
					x => pending.Add(MainThreadDispatcher.Schedule(dueTime, () => o.OnNext(x))),
					o.OnError,
					() => pending.Add(MainThreadDispatcher.Schedule(dueTime, o.OnCompleted))));
				return Disposable.Create(() => {
					subscription.Dispose();
					foreach (var p in pending) p.Dispose();
				});
			});
		}
	}

	/// <summary>Runs scheduled actions in its Update once their game time has come; made on first use and kept
	/// across scenes.</summary>
	public class MainThreadDispatcher : MonoBehaviour
	{
		class Item
		{
			public float DueTime;
			public Action Action;
		}

		static MainThreadDispatcher instance;
		readonly List<Item> queue = new List<Item>();

		static MainThreadDispatcher Instance
		{
			get
			{
				if (instance == null) {
					var go = new GameObject("MainThreadDispatcher");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<MainThreadDispatcher>();
				}
				return instance;
			}
		}

		public static IDisposable Schedule(TimeSpan dueTime, Action action)
		{
			var item = new Item { DueTime = Time.time + (float)dueTime.TotalSeconds, Action = action };
			var q = Instance.queue;
			q.Add(item);
			return Disposable.Create(() => q.Remove(item));
		}

		void Update()
		{
			float now = Time.time;
			var due = queue.FindAll(i => i.DueTime <= now);
			due.Sort((a, b) => a.DueTime.CompareTo(b.DueTime));
			foreach (var item in due) {
				if (!queue.Remove(item)) continue;
				item.Action();
			}
		}
	}
}
