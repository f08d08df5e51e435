/*
 * Contract for publishing an event each time the contents of a collection change.
 */
namespace Newtonsoft.Json.ObservableSupport {
	public interface INotifyCollectionChanged {
		
		event NotifyCollectionChangedEventHandler CollectionChanged;
	}
}
