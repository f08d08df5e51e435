/*
 * Decides whether deserialization reuses existing objects, replaces them, or picks automatically.
 */
namespace Newtonsoft.Json {
	
	
	public enum ObjectCreationHandling {
		
		Auto = 0,
		
		Reuse = 1,
		
		Replace = 2,
	}
}
