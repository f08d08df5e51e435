/*
 * Non-generic dictionary view over another dictionary, exposing the wrapped instance through
 * UnderlyingDictionary.
 */
namespace Newtonsoft.Json.Utilities {
	
	
	internal interface IWrappedDictionary : System.Collections.IEnumerable, System.Collections.ICollection, System.Collections.IDictionary {
		
			object UnderlyingDictionary {
			get;
		}
	}
}
