/*
 * Animates a progress bar in two ways: SetFromToValue starts a linear tween that Update advances
 * each frame after an optional delay, and StartAnimation runs a coroutine over the queued
 * barAnimation entries in order. Each entry either activates its effect object with a sound and a
 * 0.3-second pause, or counts the bar from one point value to another over 0.3 seconds while
 * updating the level and value labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/**
 * @brief プログレスバーアニメーション
 * 経験値アニメーション用
 */
public class UIProgressBarAnimation : MonoBehaviour
{

	public class barAnimation
	{
		public int from;
		public int to;
		public int level;
		public int threshold;
		public GameObject obj_anim;
	}

	public UIProgressBar bar;	
	public UILabel labelLevel;
	public UILabel labelValue;

	/// <summary>
	/// Filled by AddAnimation and read in insertion order by AnimationBar.
	/// </summary>
	List<barAnimation> animes = new List<barAnimation>();

	float src_value;
	float dst_value;
	bool is_animation = false;
	float anim_start_time;
	float anim_duration_time;

	int now_point;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if (is_animation)
		{
			if (anim_start_time > Time.time)
			{
				return;
			}
			// Once the duration has elapsed, the bar snaps to the exact target and the tween
			// stops.
			if (anim_start_time + anim_duration_time < Time.time)
			{
				bar.value = dst_value;
				is_animation = false;
			}
			else
			{
				// From 0.2 to 0.8 over 1 second, 0.5 seconds in gives 0.2 + 0.6 * 0.5 = 0.5.
				bar.value = src_value + (dst_value - src_value) * (Time.time - anim_start_time) / anim_duration_time;
			}
		}
	}

	/**
	 * @brief 値からアニメーション
	 */
	public void SetFromToValue (float from, float to, float duration, float delay = 0f)
	{
		bar.value = from;
		src_value = from;
		dst_value = to;
		// The delay moves the start into the future, so Update returns early until it arrives.
		anim_start_time = Time.time + delay;
		anim_duration_time = duration;
		is_animation = true;
	}

	/**
	 * @brief リスト解除
	 */
	public void ClearAnimation ()
	{
		animes.Clear();
	}

	/**
	 * @brief ゲージアニメーション情報登録
	 */
	public void AddAnimation (barAnimation anim)
	{
		animes.Add(anim);
	}

	/**
	 * @brief アニメ開始
	 */
	public void StartAnimation (float wait)
	{
		StartCoroutine(AnimationBar(wait));
	}

	/**
	 * @brief ラベルレベルセット
	 */
	public void SetLabelLevel (UILabel label)
	{
		labelLevel = label;
	}

	/**
	 * @brief ラベルバリューセット
	 */
	public void SetLabelValue (UILabel label)
	{
		labelValue = label;
	}

	/**
	 * @brief ゲージアニメーション
	 */
	IEnumerator AnimationBar (float wait)
	{
		yield return new WaitForSeconds(wait);
		foreach (barAnimation anim in animes)
		{
			if (anim.obj_anim != null)
			{
				anim.obj_anim.SetActive(true);
				SoundManager.PlaySE ("playerLevelup");
				yield return new WaitForSeconds (0.3f);
			}
			else
			{
				labelLevel.text = string.Empty + anim.level;
				now_point = anim.from;
				float start_time = Time.time;
				float duration_time = 0.3f;
				while (anim.to != now_point)
				{
					float rate = (float)(Time.time - start_time) / (float)duration_time;
					// Clamping makes now_point land exactly on to, which ends the loop.
					if (rate > 1f)
					{
						rate = 1f;
					}
					// From 20 to 80 at rate 0.5 gives 20 + 30 = 50; threshold 100 shows 0.5.
					now_point = anim.from + (int)((anim.to - anim.from) * rate);
					
					bar.value = (float)now_point / (float)anim.threshold;
					if (labelValue != null)
					{
						labelValue.text = string.Empty + now_point + "/" + anim.threshold;
					}
					// Waits one frame between steps.
					yield return 0;
				}
			}
		}
	}
}
