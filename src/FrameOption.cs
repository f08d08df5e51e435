/*
 * Describes how a frame is opened: its name, transition style, URL parameters, background, base
 * stage position and header texts. Clone makes a shallow copy of these settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameOption
{
	public string Name;
	public TransitionStyle Style;
	public Dictionary<string, string> urlParam = new Dictionary<string, string>();
	public bool DontDestroy;
	public object Param;
	public string Background;
	public Color BackgroundColor = Color.white; // バックグラウンドの色
	public Vector3 BasePosition; // ステージの座標系に与える初期値
	public bool OldType;
	public string HeaderTitle;

	public string HeaderDesc;

	public FrameOption Clone()
	{
		var newOpt = new FrameOption();
		newOpt.Name = Name;
		newOpt.Style = Style;
		newOpt.DontDestroy = DontDestroy;
		// The copy shares this dictionary instance with the original, so adding a parameter to the
		// clone also changes the original; Param is shared the same way.
		newOpt.urlParam = urlParam;
		newOpt.Param = Param;
		newOpt.Background = Background;
		newOpt.BackgroundColor = BackgroundColor;
		newOpt.BasePosition = BasePosition;
		newOpt.OldType = OldType;
		newOpt.HeaderTitle = HeaderTitle;
		newOpt.HeaderDesc = HeaderDesc;
		return newOpt;
	}
}
