// Stand-in for UniRx's core: Unit, IObservable, subjects, Disposable and the observer helpers.
using System;
using System.Collections.Generic;

namespace UniRx
{
	[Serializable]
	public struct Unit : IEquatable<Unit>
	{
		public static readonly Unit Default = new Unit();
		public bool Equals(Unit other) { return true; }
		public override bool Equals(object obj) { return obj is Unit; }
		public override int GetHashCode() { return 0; }
		public override string ToString() { return "()"; }
	}

	/// <summary>UniRx's own observable: a source that pushes values to the observers that subscribe to it.</summary>
	public interface IObservable<T>
	{
		IDisposable Subscribe(IObserver<T> observer);
	}

	public static class Disposable
	{
		public static readonly IDisposable Empty = new AnonymousDisposable(null);
		public static IDisposable Create(Action dispose) { return new AnonymousDisposable(dispose); }

		sealed class AnonymousDisposable : IDisposable
		{
			Action dispose;
			public AnonymousDisposable(Action dispose) { this.dispose = dispose; }
			public void Dispose()
			{
				var d = dispose;
				dispose = null;
				if (d != null) d();
			}
		}
	}

	/// <summary>An observer made of three callbacks; after OnError or OnCompleted it passes nothing on.</summary>
	sealed class AnonymousObserver<T> : IObserver<T>
	{
		readonly Action<T> onNext;
		readonly Action<Exception> onError;
		readonly Action onCompleted;
		bool stopped;

		public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			this.onNext = onNext;
			this.onError = onError;
			this.onCompleted = onCompleted;
		}

		public void OnNext(T value) { if (!stopped) onNext(value); }
		public void OnError(Exception error) { if (!stopped) { stopped = true; onError(error); } }
		public void OnCompleted() { if (!stopped) { stopped = true; onCompleted(); } }
	}

	sealed class AnonymousObservable<T> : IObservable<T>
	{
		readonly Func<IObserver<T>, IDisposable> subscribe;
		public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
		public IDisposable Subscribe(IObserver<T> observer)
		{
			return subscribe(observer) ?? Disposable.Empty;
		}
	}

	/// <summary>The observers of a subject, and whether and how it has ended.</summary>
	sealed class ObserverList<T>
	{
		readonly List<IObserver<T>> observers = new List<IObserver<T>>();
		public bool Stopped;
		public Exception Error;

		public int Count { get { return observers.Count; } }
		public IObserver<T>[] Current { get { return observers.ToArray(); } }

		/// <summary>Ends the list and gives the observers it had.</summary>
		public IObserver<T>[] Stop(Exception error)
		{
			Stopped = true;
			Error = error;
			var list = observers.ToArray();
			observers.Clear();
			return list;
		}

		public IDisposable Add(IObserver<T> observer)
		{
			observers.Add(observer);
			return Disposable.Create(() => observers.Remove(observer));
		}
	}

	/// <summary>Passes each value to every observer subscribed at that time.</summary>
	public class Subject<T> : IObservable<T>, IObserver<T>
	{
		readonly ObserverList<T> observers = new ObserverList<T>();

		/// <summary>
		/// Nothing here takes a lock, unlike UniRx's Subject, which locks around its observer list,
		/// so calls from several threads at once are not guarded.
		/// </summary>
		public void OnNext(T value)
		{
			if (observers.Stopped) return;
			foreach (var o in observers.Current) o.OnNext(value);
		}

		/// <summary>
		/// A null error is not refused here, unlike UniRx, which throws ArgumentNullException; it
		/// ends the subject, and a later subscriber then gets OnCompleted.
		/// </summary>
		public void OnError(Exception error)
		{
			if (observers.Stopped) return;
			foreach (var o in observers.Stop(error)) o.OnError(error);
		}

		public void OnCompleted()
		{
			if (observers.Stopped) return;
			foreach (var o in observers.Stop(null)) o.OnCompleted();
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			if (!observers.Stopped) return observers.Add(observer);
			if (observers.Error != null) observer.OnError(observers.Error); else observer.OnCompleted();
			return Disposable.Empty;
		}
	}

	/// <summary>Keeps the last value and passes it, then completion, to each observer once the source
	/// completes, also to those that subscribe later.</summary>
	public class AsyncSubject<T> : IObservable<T>, IObserver<T>
	{
		readonly ObserverList<T> observers = new ObserverList<T>();
		T lastValue;
		bool hasValue;

		public bool IsCompleted { get { return observers.Stopped; } }

		public T Value
		{
			get
			{
				if (!observers.Stopped) throw new InvalidOperationException("AsyncSubject is not completed yet");
				if (observers.Error != null) throw observers.Error;
				return lastValue;
			}
		}

		public void OnNext(T value)
		{
			if (observers.Stopped) return;
			hasValue = true;
			lastValue = value;
		}

		public void OnError(Exception error)
		{
			if (observers.Stopped) return;
			foreach (var o in observers.Stop(error)) o.OnError(error);
		}

		public void OnCompleted()
		{
			if (observers.Stopped) return;
			foreach (var o in observers.Stop(null)) Finish(o);
		}

		void Finish(IObserver<T> o)
		{
			if (observers.Error != null) { o.OnError(observers.Error); return; }
			if (hasValue) o.OnNext(lastValue);
			o.OnCompleted();
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			if (!observers.Stopped) return observers.Add(observer);
			Finish(observer);
			return Disposable.Empty;
		}
	}

	public static class ObservableExtensions
	{
		static readonly Action<Exception> Throw = e => { throw e; };
		static readonly Action Nop = () => { };

		public static IDisposable Subscribe<T>(this IObservable<T> source)
		{
			return source.Subscribe(new AnonymousObserver<T>(_ => { }, Throw, Nop));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, Throw, Nop));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, onError, Nop));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, Throw, onCompleted));
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
		{
			return source.Subscribe(new AnonymousObserver<T>(onNext, onError, onCompleted));
		}

		/// <summary>A coroutine that waits until the source completes or fails.</summary>
		public static System.Collections.IEnumerator StartAsCoroutine<T>(this IObservable<T> source)
		{
			// An error only ends the wait here, whereas UniRx's StartAsCoroutine rethrows it by
			// default.
			bool done = false;
			source.Subscribe(new AnonymousObserver<T>(_ => { }, _ => done = true, () => done = true));
			while (!done) yield return null;
		}
	}
}
