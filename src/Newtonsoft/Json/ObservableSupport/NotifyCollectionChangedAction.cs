/*
 * Kinds of collection change: add, remove, replace, move, or a full reset.
 */
namespace Newtonsoft.Json.ObservableSupport {
	
	
	public enum NotifyCollectionChangedAction {
		
		Add = 0,
		
		Remove = 1,
		
		Replace = 2,
		
		Move = 3,
		
		Reset = 4,
	}
}
