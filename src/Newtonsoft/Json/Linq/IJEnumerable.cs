/*
 * Token sequence that can be enumerated both generically and non-generically, with an indexer that
 * takes an object key and returns another token sequence, so lookups can chain.
 */
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Collections;
namespace Newtonsoft.Json.Linq {
	public interface IJEnumerable<T> : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<T> where T : JToken {
		
			IJEnumerable<JToken> this[object key] {
			get;
		}
	}
}
