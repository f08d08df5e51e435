using System.ComponentModel;
using System;
namespace Newtonsoft.Json.ObservableSupport {
	
	
	[Serializable()]
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
