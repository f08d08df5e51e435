/*
 * Response to a self-referencing loop during serialization: throw an error, skip it, or serialize
 * it anyway.
 */
namespace Newtonsoft.Json {
	
	
	public enum ReferenceLoopHandling {
		
		Error = 0,
		
		Ignore = 1,
		
		Serialize = 2,
	}
}
