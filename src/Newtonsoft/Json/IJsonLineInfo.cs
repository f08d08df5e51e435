/*
 * Reports a token's source position, and HasLineInfo tells callers whether any position data
 * exists.
 */
namespace Newtonsoft.Json {
	
	
	public interface IJsonLineInfo {
		
			bool HasLineInfo();
		
			int LineNumber {
			get;
		}
		
			int LinePosition {
			get;
		}
	}
}
