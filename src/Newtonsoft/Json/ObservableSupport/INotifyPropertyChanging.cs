/*
 * Contract for publishing an event before a property value changes.
 */
using System.ComponentModel;
namespace Newtonsoft.Json.ObservableSupport {
	
	
	public interface INotifyPropertyChanging {
		
		event PropertyChangingEventHandler PropertyChanging;
	}
}
