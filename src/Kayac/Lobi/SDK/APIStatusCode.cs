/*
 * Status codes where zero signals success and the values from 100 upward mark failure kinds.
 */
namespace Kayac.Lobi.SDK {
	
	
	public enum APIStatusCode {
		
		Success = 0,
		
		NetworkError = 100,
		
		ResponseError = 101,
		
		FatalError = 102,
	}
}
