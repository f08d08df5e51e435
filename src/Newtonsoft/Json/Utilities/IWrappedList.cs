/*
 * Non-generic list view that exposes the list it wraps through UnderlyingList.
 */
namespace Newtonsoft.Json.Utilities {
	
	
	internal interface IWrappedList : System.Collections.IEnumerable, System.Collections.IList, System.Collections.ICollection {
		
			object UnderlyingList {
			get;
		}
	}
}
