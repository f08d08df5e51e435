/*
 * Generic object pooling. Each OP<T> keeps a static queue of ready T instances; Acquire dequeues
 * one and gives it a return handler, and Dispose on the object sends it back through that handler.
 * An object returns to a pool only while it holds the handler, so Dispose on an instance made with
 * new and never acquired does nothing. OnAcquire and OnRelease let subclasses set up and reset
 * their state. The dictionary wrappers are pooled maps that clear themselves on release and give
 * default values for missing keys.
 */
using System;
using System.Collections.Generic;

namespace TextEngine {

	public abstract class PoolableObject : System.IDisposable {
		/// <summary>
		/// Set by the pool on acquire and cleared on return; while it is null, Dispose has no
		/// effect.
		/// </summary>
		private ObjectPoolHandler handler;

		internal abstract void OnAcquire();

		internal abstract void OnRelease();

		protected PoolableObject() {
		}

		internal void SetPoolHandler(ObjectPoolHandler handler) {
			this.handler = handler;
		}

		/// <summary>
		/// ReturnObject clears the handler first, so a second Dispose after return does nothing
		/// instead of queueing the object twice.
		/// </summary>
		public void Dispose() {
			if (handler != null) {
				handler(this);
			}
		}
	}

	/// <summary>
	/// Object Pool
	/// sealed class OP 
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public sealed class OP<T> where T : PoolableObject, new() {
		/// <summary>
		/// One shared pool per T, filled with 16 instances when it is built.
		/// </summary>
		public static readonly OP<T> Instance = new OP<T>(16);

		private readonly Queue<T> pool;
		private int capacity;

		private readonly ObjectPoolHandler returnHandler;

		private OP(int capacity) {
			// A capacity below 1 is raised to 1 so the doubling in AcquireInternal never stays at
			// zero.
			if (capacity < 1) {
				capacity = 1;
			}

			// One delegate instance is created here and reused for every acquired object.
			this.returnHandler = new ObjectPoolHandler(this.ReturnObject);

			this.pool = new Queue<T>();
			for (int i = 0; i < capacity; i++) {
				var obj = CreateInstance();
				this.pool.Enqueue(obj);
			}
			this.capacity = capacity;
		}

		private static T CreateInstance() {
			return new T();
		}

		public static T Acquire() {
			return OP<T>.Instance.AcquireInternal();
		}

		private T AcquireInternal() {
			// When the queue is empty, capacity new objects are added and then capacity doubles:
			// starting from 16, the first refill adds 16 and the next adds 32.
			if (this.pool.Count == 0) {
				for (int i = 0; i < this.capacity; i++) {
					var obj = CreateInstance();
					this.pool.Enqueue(obj);
				}
				this.capacity *= 2;
			}

			var result = this.pool.Dequeue();
			result.SetPoolHandler(this.returnHandler);
			result.OnAcquire();

			return result;
		}

		private void ReturnObject(PoolableObject obj) {
			// Clearing the handler before OnRelease means a Dispose call made during release
			// cannot return this object a second time.
			obj.SetPoolHandler(null);
			obj.OnRelease();
			// The cast holds because only objects acquired from this pool carry this handler.
			this.pool.Enqueue((T) obj);
		}

		/// <summary>
		/// Counts idle objects waiting in the queue, not objects handed out.
		/// </summary>
		public int Count {
			get { return this.pool.Count; }
		}

	}


	/// <summary>
	/// T of Pooable Dictinary Object
	/// PDictionary<K, T>
	/// </summary>
	/// <typeparam name="K">Key</typeparam>
	/// <typeparam name="V">Value</typeparam>
	class PDictionary<K, V> : PoolableObject {
		private readonly Dictionary<K, V> dict = new Dictionary<K, V>();

		public PDictionary()
			: base() {
		}

		internal override void OnAcquire() {
		}

		internal override void OnRelease() {
			this.dict.Clear();
		}

		public void Clear() {
			this.dict.Clear();
		}

		public int Count {
			get {
				return this.dict.Count;
			}
		}

		public IEnumerable<K> Keys {
			get {
				return this.dict.Keys;
			}
		}

		public IEnumerable<V> Values {
			get {
				return this.dict.Values;
			}
		}

		public V this[K key] {
			get {
				V value;
				if (this.dict.TryGetValue(key, out value)) {
					return value;
				}
				// A missing key gives default(V), such as null or 0, instead of throwing; the
				// setter adds the key or overwrites it.
				return default(V);
			}
			set {
				this.dict[key] = value;
			}
		}

	}


	/// <summary>
	/// A pooled case insensitive dictionary with string keys.
	/// PIgnoreCaseDictionary<V>, case insensitive string dictionary
	/// </summary>
	class PIgnoreCaseDictionary<V> : PoolableObject {
		/// <summary>
		/// Keys compare with ordinal ignore-case, so "Color" and "color" reach the same entry.
		/// </summary>
		private readonly Dictionary<string, V> dict = new Dictionary<string, V>(StringComparer.OrdinalIgnoreCase);

		public PIgnoreCaseDictionary()
			: base() {
		}

		internal override void OnAcquire() {
		}

		internal override void OnRelease() {
			this.dict.Clear();
		}

		public void Clear() {
			this.dict.Clear();
		}

		public int Count {
			get {
				return this.dict.Count;
			}
		}

		public IEnumerable<string> Keys {
			get {
				return this.dict.Keys;
			}
		}

		public IEnumerable<V> Values {
			get {
				return this.dict.Values;
			}
		}

		public V this[string key] {
			get {
				V value;
				if (this.dict.TryGetValue(key, out value)) {
					return value;
				}
				return default(V);
			}
			set {
				this.dict[key] = value;
			}
		}

	}
}
