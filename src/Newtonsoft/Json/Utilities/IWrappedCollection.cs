/*
 * Non-generic list view over another collection, exposing the wrapped instance through
 * UnderlyingCollection so callers can unwrap it.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;
namespace Newtonsoft.Json.Utilities {
	internal interface IWrappedCollection : System.Collections.IEnumerable, System.Collections.IList, System.Collections.ICollection {
		
			object UnderlyingCollection {
			get;
		}
	}
}
