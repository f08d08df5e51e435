/*
 * Drives a progress bar and a "current/max" label from integer hit points. Each setter stores its
 * field and redraws only when the value differs from the last one drawn.
 */
using UnityEngine;

public class PVPPartyHitPointGuage : MonoBehaviour {

	private UIProgressBar2	progressBar;
	private UILabel			labelHitPoint;

	private float maxValue;
	private float value;
	private float now_value;

	private void Awake(){
		progressBar = (UIProgressBar2)this.GetComponent("UIProgressBar2");
		labelHitPoint = transform.FindChild("Label(HitPoint)").GetComponent<UILabel>();
		// Starting at -1 means the first update with a non-negative value always draws.
		now_value = -1;
	}

	private void UpdateGueage(){
		if(progressBar != null && now_value != value){
			progressBar.RealValue = value / maxValue;
			if(labelHitPoint != null){
				labelHitPoint.text = string.Empty + (int)value + "/" + (int)maxValue;
			}
			now_value = value;
		}
	}

	public void Initialize(int maxValue){
		this.maxValue = maxValue;
		value = maxValue;
		UpdateGueage();
	}

	public int Value{
		set{
			this.value = value;
			UpdateGueage();
		}
	}

	public int MaxValue{
		set{
			this.maxValue = value;
			UpdateGueage();
		}
	}
}
