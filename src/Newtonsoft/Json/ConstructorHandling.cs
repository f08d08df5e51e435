/*
 * Chooses whether object creation may use a non-public parameterless constructor, beyond the
 * default behaviour.
 */
namespace Newtonsoft.Json {
	
	
	public enum ConstructorHandling {
		
		Default = 0,
		
		AllowNonPublicDefaultConstructor = 1,
	}
}
