/*
 * Maps a CLR Type to the JsonContract that describes how that type is serialized.
 */
namespace Newtonsoft.Json.Serialization {
	using System;
	
	
	public interface IContractResolver {
		
		JsonContract ResolveContract(Type type);
	}
}
