using UnityEngine;

/// <summary>
/// A number that pops up over the map (damage, gold), in its colours; EnableFlash makes it blink.
/// </summary>
public class DispNumber : MonoBehaviour
{
	public UILabel label;
	public bool EnableFlash;

	public void SetNumber(int number)
	{
		label.text = number.ToString();
	}

	// 縁取りの色 (outline) は今の UILabel に無いので文字の色だけ
	public void SetColor(Color color, Color outline)
	{
		label.color = color;
	}

	void Update()
	{
		if (EnableFlash)
		{
			label.enabled = (Time.frameCount / 4) % 2 == 0;
		}
	}
}
