// Stand-in for the NativeDialogs plugin (the OS's message and prompt boxes): the box is written to the log and stays open as the object "NativeDialog", whose buttons a typed line presses (send NativeDialog Input <text>, send NativeDialog Press <button>).
using System;
using UnityEngine;

public class NativeDialogs
{
	static NativeDialogs instance;
	public static NativeDialogs Instance { get { return instance ?? (instance = new NativeDialogs()); } }

	public void ShowMessageBox(string title, string message, string[] buttons, bool cancelable, Action<string> callback)
	{
		Debug.Log("[NativeDialogs] " + title + ": " + message + " [" + string.Join("/", buttons) + "]");
		Open(null, (text, button) => { if (callback != null) callback(button); });
	}

	public void ShowPromptMessageBox(string title, string message, string text, string[] buttons, bool cancelable, Action<string, string> callback)
	{
		Debug.Log("[NativeDialogs] " + title + ": " + message + " (" + text + ") [" + string.Join("/", buttons) + "]");
		Open(text, callback);
	}

	static void Open(string text, Action<string, string> callback)
	{
		NativeDialogBox box = new GameObject("NativeDialog").AddComponent<NativeDialogBox>();
		box.text = text;
		box.callback = callback;
	}
}

// The open box: its prompt's text, and the button that closes it.
public class NativeDialogBox : MonoBehaviour
{
	internal string text;
	internal Action<string, string> callback;

	public void Input(string value) { text = value; }

	public void Press(string button)
	{
		Destroy(gameObject);
		if (callback != null) callback(text, button);
	}
}
