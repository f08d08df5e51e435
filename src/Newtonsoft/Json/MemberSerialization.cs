/*
 * Selects whether members are serialized unless excluded (OptOut) or only when included (OptIn).
 */
namespace Newtonsoft.Json {
	public enum MemberSerialization {
		
		OptOut = 0,
		
		OptIn = 1,
	}
}
