// Stand-in for the URL scheme plugin (UrlSchemeManager): a URL the app is opened with (Open, the platform's part)
// is kept in PlayerPrefs under its scheme, as the native side does; LoadPlayerPrefs takes it and tells the receiver.
using UnityEngine;

public class UrlSchemeManager
{
	static readonly UrlSchemeManager instance = new UrlSchemeManager();

	string receiverObject;
	string receiverMethod;
	string scheme;

	public static UrlSchemeManager Instance { get { return instance; } }

	public string Url { get; private set; }

	public void SetReciever(string objectName, string methodName)
	{
		receiverObject = objectName;
		receiverMethod = methodName;
	}

	/// <summary>The platform opens the app with a URL.</summary>
	public void Open(string url)
	{
		int colon = url.IndexOf(':');
		scheme = colon > 0 ? url.Substring(0, colon) : url;
		PlayerPrefs.SetString(scheme, url);
	}

	public void LoadPlayerPrefs()
	{
		if (scheme == null || !PlayerPrefs.HasKey(scheme)) return;
		Url = PlayerPrefs.GetString(scheme);
		PlayerPrefs.DeleteKey(scheme);
		var receiver = receiverObject == null ? null : GameObject.Find(receiverObject);
		if (receiver != null) receiver.SendMessage(receiverMethod);
	}
}
