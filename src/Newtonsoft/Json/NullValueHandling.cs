/*
 * Decides whether null values are included in the output or skipped.
 */
namespace Newtonsoft.Json {
	public enum NullValueHandling {
		
		Include = 0,
		
		Ignore = 1,
	}
}
