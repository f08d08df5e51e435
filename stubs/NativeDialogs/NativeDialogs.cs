// Stand-in for the NativeDialogs plugin (the OS's message and prompt boxes): no OS box exists here, so the box is written to the log and no button is ever pressed.
using System;
using UnityEngine;

public class NativeDialogs
{
	static NativeDialogs instance;
	public static NativeDialogs Instance { get { return instance ?? (instance = new NativeDialogs()); } }

	public void ShowMessageBox(string title, string message, string[] buttons, bool cancelable, Action<string> callback)
	{
		Debug.Log("[NativeDialogs] " + title + ": " + message + " [" + string.Join("/", buttons) + "]");
	}

	public void ShowPromptMessageBox(string title, string message, string text, string[] buttons, bool cancelable, Action<string, string> callback)
	{
		Debug.Log("[NativeDialogs] " + title + ": " + message + " (" + text + ") [" + string.Join("/", buttons) + "]");
	}
}
