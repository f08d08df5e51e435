/*
 * Flags enum in which All (3) is exactly Objects (1) combined with Arrays (2).
 */
namespace Newtonsoft.Json {
	using System;
	
	[Flags()]
	public enum PreserveReferencesHandling {
		
		None = 0,
		
		Objects = 1,
		
		Arrays = 2,
		
		All = 3,
	}
}
