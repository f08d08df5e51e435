// Stand-in for the Lobi Rec SDK's bridge (Kayac.Lobi.SDK.LobiRecBridge): there is no Lobi app here, so asking for its screens only counts the request.
namespace Kayac.Lobi.SDK
{
	public static class LobiRecBridge
	{
		public static int LobiPlayRequests { get; private set; }

		public static void PresentLobiPlay() { LobiPlayRequests++; }
	}
}
