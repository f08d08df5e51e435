// Stands in for NGUI's AnimationOrTween: the direction a tween plays.
namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}
