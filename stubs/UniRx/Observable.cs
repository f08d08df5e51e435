// Stand-in for UniRx's Observable: the factories and operators the game chains, passing values on for real.
using System;
using System.Collections.Generic;

namespace UniRx
{
	public static partial class Observable
	{
		public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
		{
			// The subscribe function gets the caller's observer unwrapped. UniRx's Create wraps it
			// so that calls after OnError or OnCompleted are dropped and the subscription is
			// disposed at that point; nothing here does that.
			return new AnonymousObservable<T>(subscribe);
		}

		public static IObservable<T> Return<T>(T value)
		{
			return Create<T>(o => {
				o.OnNext(value);
				o.OnCompleted();
				return Disposable.Empty;
			});
		}

		/// <summary>Subscribes to the source with an observer that forwards errors and completion, and lets
		/// onNext decide what to pass on.</summary>
		static IObservable<TR> Relay<T, TR>(IObservable<T> source, Action<IObserver<TR>, T> onNext)
		{
			return Create<TR>(o => source.Subscribe(new AnonymousObserver<T>(
				x => {
					try { onNext(o, x); }
					catch (Exception e) { o.OnError(e); }
				},
				o.OnError, o.OnCompleted)));
		}

		public static IObservable<T> AsObservable<T>(this IObservable<T> source)
		{
			return Relay<T, T>(source, (o, x) => o.OnNext(x));
		}

		public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
		{
			return Relay<T, TR>(source, (o, x) => o.OnNext(selector(x)));
		}

		public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
		{
			return Relay<T, T>(source, (o, x) => { if (predicate(x)) o.OnNext(x); });
		}

		public static IObservable<TR> Cast<T, TR>(this IObservable<T> source)
		{
			return Relay<T, TR>(source, (o, x) => o.OnNext((TR)(object)x));
		}

		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
		{
			return Relay<T, T>(source, (o, x) => { onNext(x); o.OnNext(x); });
		}

		public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
		{
			return Create<T>(o => source.Subscribe(new AnonymousObserver<T>(
				x => {
					try { onNext(x); }
					catch (Exception e) { o.OnError(e); return; }
					o.OnNext(x);
				},
				e => { onError(e); o.OnError(e); },
				o.OnCompleted)));
		}

		/// <summary>Passes on the first count values, then completes.</summary>
		public static IObservable<T> Take<T>(this IObservable<T> source, int count)
		{
			return Create<T>(o => {
				// A negative count completes at once here, where UniRx's Take throws
				// ArgumentOutOfRangeException.
				if (count <= 0) { o.OnCompleted(); return Disposable.Empty; }
				int left = count;
				IDisposable subscription = null;
				bool done = false;
				subscription = source.Subscribe(new AnonymousObserver<T>(
					x => {
						if (done) return;
						o.OnNext(x);
						if (--left == 0) {
							done = true;
							o.OnCompleted();
							if (subscription != null) subscription.Dispose();
						}
					},
					o.OnError, o.OnCompleted));
				if (done) subscription.Dispose();
				return subscription;
			});
		}

		public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, Func<T, IObservable<TR>> selector)
		{
			return SelectMany<T, TR>(source, (x, i) => selector(x));
		}

		/// <summary>Each value, with its index, opens an inner observable; all inner values are passed on, and
		/// the result completes once the source and every inner observable have completed.</summary>
		public static IObservable<TR> SelectMany<T, TR>(this IObservable<T> source, Func<T, int, IObservable<TR>> selector)
		{
			return Create<TR>(o => {
				var subscriptions = new List<IDisposable>();
				int index = 0;
				int open = 1;
				bool stopped = false;
				Action complete = () => { if (--open == 0 && !stopped) { stopped = true; o.OnCompleted(); } };
				Action<Exception> fail = e => { if (!stopped) { stopped = true; o.OnError(e); } };
				subscriptions.Add(source.Subscribe(new AnonymousObserver<T>(
					x => {
						IObservable<TR> inner;
						try { inner = selector(x, index++); }
						catch (Exception e) { fail(e); return; }
						open++;
						subscriptions.Add(inner.Subscribe(new AnonymousObserver<TR>(
							y => { if (!stopped) o.OnNext(y); }, fail, complete)));
					},
					fail, complete)));
				return Disposable.Create(() => { foreach (var s in subscriptions.ToArray()) s.Dispose(); });
			});
		}
	}
}
