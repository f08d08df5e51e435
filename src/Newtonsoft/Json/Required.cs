/*
 * Requirement levels for a member: the default, present but allowed to be null, or always present.
 */
namespace Newtonsoft.Json {
	
	
	public enum Required {
		
		Default = 0,
		
		AllowNull = 1,
		
		Always = 2,
	}
}
