// Stand-in for the Noah ad SDK's handler (NoahHandler): no ad service is reached here, so it is never connected and
// a banner only records that it was asked for.
public class NoahHandler
{
	static readonly NoahHandler instance = new NoahHandler();

	public static NoahHandler Instance { get { return instance; } }

	public bool isConnected { get { return false; } }
	public static bool BannerShown { get; private set; }

	public static void ShowBanner() { BannerShown = true; }
	public static void HideBanner() { BannerShown = false; }
}
