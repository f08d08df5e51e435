// Stand-in for the Noah ad SDK's banner: no ad network is reached, so it is never connected and shows nothing.
public class NoahHandler
{
	static NoahHandler instance;
	public static NoahHandler Instance { get { return instance ?? (instance = new NoahHandler()); } }

	public bool isConnected { get { return false; } }

	public static void ShowBanner() { }
	public static void HideBanner() { }
}
