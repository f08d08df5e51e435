/*
 * Options for how a DateTime's kind is treated when converting, including keeping the original
 * kind.
 */
namespace Newtonsoft.Json.Converters {
	
	
	public enum JsonDateTimeSerializationMode {
		
		Local = 0,
		
		Utc = 1,
		
		Unspecified = 2,
		
		RoundtripKind = 3,
	}
}
