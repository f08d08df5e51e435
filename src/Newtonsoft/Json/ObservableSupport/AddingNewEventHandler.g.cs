using System.ComponentModel;
using System;
namespace Newtonsoft.Json.ObservableSupport {
	
	
	[Serializable()]
	public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
