// Stand-in for the native dialog plugin (NativeDialogs): the open dialog is kept on the object "NativeDialogs" and
// logged; a person answers it with that object's Type (prompt text) and Press (button), e.g. through SendMessage.
using System;
using UnityEngine;

public class NativeDialogs : MonoBehaviour
{
	static NativeDialogs instance;

	public string Title { get; private set; }
	public string Message { get; private set; }
	public string[] Buttons { get; private set; }
	public string PromptText { get; private set; }
	public bool IsOpen { get; private set; }

	Action<string, string> answer;

	public static NativeDialogs Instance
	{
		get
		{
			if (instance == null) {
				var go = new GameObject("NativeDialogs");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<NativeDialogs>();
			}
			return instance;
		}
	}

	public void ShowMessageBox(string title, string message, string[] buttons, bool cancelable, Action<string> callback)
	{
		Open(title, message, null, buttons, (text, button) => { if (callback != null) callback(button); });
	}

	public void ShowPromptMessageBox(string title, string message, string prompt, string[] buttons, bool cancelable, Action<string, string> callback)
	{
		Open(title, message, prompt, buttons, (text, button) => { if (callback != null) callback(text, button); });
	}

	void Open(string title, string message, string prompt, string[] buttons, Action<string, string> callback)
	{
		Title = title;
		Message = message;
		PromptText = prompt;
		Buttons = buttons;
		answer = callback;
		IsOpen = true;
		Debug.Log("NativeDialogs: " + title + ": " + message + " [" + string.Join(", ", buttons) + "]");
	}

	/// <summary>Types text into the open prompt.</summary>
	public void Type(string text)
	{
		PromptText = text;
	}

	/// <summary>Presses a button of the open dialog: it closes and the caller hears the button (and the prompt's
	/// text).</summary>
	public void Press(string button)
	{
		if (!IsOpen) return;
		IsOpen = false;
		var callback = answer;
		answer = null;
		callback(PromptText, button);
	}
}
