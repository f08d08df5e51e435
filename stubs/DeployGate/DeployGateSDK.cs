// Stand-in for the DeployGate SDK: its log calls go to the console.
public static class DeployGateSDK
{
	public static void Install()
	{
	}

	public static void LogDebug(string message)
	{
		UnityEngine.Debug.Log(message);
	}

	public static void LogError(string message)
	{
		UnityEngine.Debug.LogError(message);
	}
}
