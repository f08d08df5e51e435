/*
 * Output layout choice: compact JSON text, or indented JSON text.
 */
namespace Newtonsoft.Json {
	
	
	public enum Formatting {
		
		None = 0,
		
		Indented = 1,
	}
}
