// Stand-in for the URL scheme plugin: the URL the app was opened with, which the OS side leaves in PlayerPrefs under the key HomeManager checks.
using UnityEngine;

public class UrlSchemeManager
{
	const string Key = "dragonfang";

	static UrlSchemeManager instance;
	public static UrlSchemeManager Instance { get { return instance ?? (instance = new UrlSchemeManager()); } }

	string receiverObject;
	string receiverMethod;

	public string Url { get; private set; }

	/// <summary>Where LoadPlayerPrefs sends the URL: the object's name and the method.</summary>
	public void SetReciever(string objectName, string method)
	{
		receiverObject = objectName;
		receiverMethod = method;
	}

	/// <summary>Takes the URL out of PlayerPrefs and sends it to the receiver.</summary>
	public void LoadPlayerPrefs()
	{
		if (!PlayerPrefs.HasKey(Key)) return;
		Url = PlayerPrefs.GetString(Key);
		PlayerPrefs.DeleteKey(Key);
		GameObject receiver = receiverObject == null ? null : GameObject.Find(receiverObject);
		if (receiver != null) receiver.SendMessage(receiverMethod, Url);
	}
}
