/*
 * Flags enum in which IgnoreAndPopulate (3) is exactly Ignore (1) combined with Populate (2).
 */
namespace Newtonsoft.Json {
	using System;
	
	[Flags()]
	public enum DefaultValueHandling {
		
		Include = 0,
		
		Ignore = 1,
		
		Populate = 2,
		
		IgnoreAndPopulate = 3,
	}
}
