/*
 * Pooled wrapper around a List<T> with add, indexing, count and enumeration; release empties the
 * list so the next acquirer starts empty.
 */
using System.Collections.Generic;

namespace TextEngine {

	/// <summary>
	/// PList<T>
	/// </summary>
	/// <typeparam name="T"></typeparam>
	class PList<T> : PoolableObject {
		protected readonly List<T> list = new List<T>();

		public PList()
			: base() {
		}

		internal override void OnAcquire() {
		}

		/// <summary>
		/// Only drops references; items are not disposed here, so subclasses that hold pooled
		/// items, such as TextChunkCollection, dispose them first.
		/// </summary>
		internal override void OnRelease() {
			this.list.Clear();
		}

		public int Count {
			get {
				return this.list.Count;
			}
		}

		public void Add(T value) {
			this.list.Add(value);
		}

		public IEnumerable<T> Items {
			get {
				return this.list;
			}
		}

		public IEnumerator<T> GetEnumerator() {
			return this.list.GetEnumerator();
		}

		public T this[int index] {
			get {
				return this.list[index];
			}
			set {
				this.list[index] = value;
			}
		}
	}
}
