// Stand-in for the web view plugin (WebViewObject): keeps the page address, margins, visibility and the scripts it is asked to run; there is no browser here, so nothing is shown and no script calls back.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Header { get; private set; }
	public string Url { get; private set; }
	public bool Visibility { get; private set; }
	public int[] Margins { get; private set; }
	public readonly List<string> EvaluatedScripts = new List<string>();

	Action<string> callFromJS;

	public void Init(string header, Action<string> cb)
	{
		Header = header;
		callFromJS = cb;
	}

	public void LoadURL(string url) { Url = url; }
	public void SetVisibility(bool visibility) { Visibility = visibility; }
	public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }
	public void EvaluateJS(string js) { EvaluatedScripts.Add(js); }
}
