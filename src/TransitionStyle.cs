/// <summary>
/// フレーム切替の演出
/// </summary>
public enum TransitionStyle
{
	Slide,
	None,
}
