/*
 * Keeps a list of status icon names for one player or enemy and cycles through them on a single
 * sprite, two frames per icon. The UpdateStatusIcon overloads and UpdateEnemyStatusIcons copy
 * status counts from the player, an indexed enemy, a JSON object or a given enemy into private
 * fields through checkStatus. checkStatus adds or removes an icon name only when a count changes.
 * Update shows the sprite while the list is non-empty and advances it every 0.6 seconds. IsFreeze
 * and IsDormant answer from the same stored counts, so they reflect the last update call rather
 * than live data.
 */
using UnityEngine;
using System.Collections.Generic;
using RogueLib;

public class StatusIconManager : MonoBehaviour {

	/// <summary>
	/// Chooses whether the parameterless UpdateStatusIcon reads from the player or from the enemy
	/// indexed by EnemyNo; the JSON overload also branches on it.
	/// </summary>
	public enum MODE
	{
		PLAYER,
		ENEMY,
	};

	public MODE Mode;
	/// <summary>
	/// Index into EnemyManager.Instance.enemyClasses, used only in ENEMY mode by the parameterless
	/// UpdateStatusIcon.
	/// </summary>
	public int EnemyNo;

	/// <summary>
	/// Last counts seen for each status; incoming values are compared with these so checkStatus can
	/// tell a change from a repeat.
	/// </summary>
	private int sleepRateCount,dormantRateCount, deepSleepRateCount, bindRateCount, stunRateCount, poisonRateCount, blindRateCount,
		hallucinatoryRateCount, confuseRateCount, weakenedRateCount,
		powerUpRateCount, protectRateCount, silenceRateCount,
		hasteRateCount, slowRateCount, nitroRateCount, invincibleRateCount, sleepParalysisRateCount, keepBraveRateCount;

	/// <summary>
	/// Position in the two-frames-per-icon cycle, running from 0 to twice the icon count minus one.
	/// </summary>
	private int icon_counter;
	
	/// <summary>
	/// Icon base names in the order they were first added; each name appears at most once.
	/// </summary>
	private List<string> Icons = new List<string>();
	private float animStartTime;
	/// <summary>
	/// Seconds each icon frame stays up before Update advances to the next.
	/// </summary>
	private float animDurationTime = 0.6f;
	
	private UISprite spriteStatus;
	
	/// <summary>
	/// Starts the animation clock and hides the sprite by scaling it to zero until an icon exists.
	/// </summary>
	void Awake () {
		animStartTime = Time.time;
		
		// Requires a UISprite on the same GameObject, since every icon change goes through it.
		spriteStatus = this.gameObject.GetComponent<UISprite> ();
		spriteStatus.transform.localScale = Vector3.zero;
	}

	void Update () {
		
		// While icons exist, the scale is set back to one every frame, which undoes the zero scale
		// from Awake.
		if (Icons.Count > 0) {
			spriteStatus.transform.localScale = Vector3.one;
			
			// Advances only after 0.6 seconds have passed since the last frame change.
			if(animStartTime + animDurationTime < Time.time)
			{
				icon_counter ++;
				// The wrap also covers a list that shrank since the last frame, because any
				// counter at or above the new limit goes back to 0.
				if(icon_counter >= Icons.Count * 2) icon_counter = 0;
				
				// Even counters show frame 1 and odd counters frame 2 of the icon at counter/2, so
				// icons a and b play as a1, a2, b1, b2, then a1 again.
				spriteStatus.spriteName = Icons[icon_counter/2] + (icon_counter%2+1);
				spriteStatus.MakePixelPerfect ();
				animStartTime = Time.time;
			}
		} else {
			// Hiding by scale keeps the component enabled, so Update still runs and can show the
			// sprite again.
			spriteStatus.transform.localScale = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Pulls every tracked count from live game data; the player path skips deep sleep, dormant and
	/// sleep paralysis, and the enemy path skips keep brave.
	/// </summary>
	public void UpdateStatusIcon()
	{
		if (Mode == MODE.PLAYER) {
			PlayerClass player_class = PlayerManager.Instance.playerClass;
		
			// The order of these calls is the order in which new icons are appended, and so the
			// order in which they cycle.
			checkStatus ( ref sleepRateCount , player_class.sleepRateCount, "status_sleeping");
			checkStatus ( ref poisonRateCount , player_class.poisonRateCount, "status_poisoned");
			checkStatus ( ref bindRateCount , player_class.bindRateCount, "status_fixed");
			checkStatus ( ref stunRateCount , player_class.stunRateCount, "status_bound");
			checkStatus ( ref hasteRateCount, player_class.hasteRateCount, "status_quick");
			checkStatus ( ref slowRateCount, player_class.slowRateCount, "status_slow");
			checkStatus ( ref blindRateCount , player_class.blindRateCount, "status_blind");
			checkStatus ( ref weakenedRateCount , player_class.weakenedRateCount, "status_attack_down");
			checkStatus ( ref protectRateCount , player_class.protectRateCount, "status_defende_up");
			checkStatus ( ref silenceRateCount , player_class.silenceRateCount, "status_sealed");
			checkStatus ( ref invincibleRateCount , player_class.invincibleRateCount, "status_invincible");
			// The confuse status uses one of three icon names, chosen by the GameManager flags
			// checked in this order.
			if(GameManager.instance.IsLobi)
			{
				checkStatus ( ref confuseRateCount , player_class.confuseRateCount, "status_lobi");
			}else if(GameManager.instance.IsUnity){
				checkStatus ( ref confuseRateCount , player_class.confuseRateCount, "status_music");
			}else{
				checkStatus ( ref confuseRateCount , player_class.confuseRateCount, "status_confused");
			}
			checkStatus ( ref hallucinatoryRateCount , player_class.hallucinatoryRateCount, "status_feared");
			checkStatus ( ref powerUpRateCount , player_class.powerUpRateCount, "status_attack_up");
			checkStatus ( ref keepBraveRateCount , player_class.keepBraveRateCount, "status_keep_brave");
		} else if (Mode == MODE.ENEMY) {
			
			// EnemyNo must be a valid index into enemyClasses.
			EnemyClass enemy_class = RogueLib.EnemyManager.Instance.enemyClasses[EnemyNo];
			
			checkStatus ( ref sleepRateCount , enemy_class.sleepRateCount, "status_sleeping");
			// Sleep and deep sleep share one icon, so whichever of the two changed last decides
			// whether it shows; stun and sleep paralysis share status_bound the same way.
			checkStatus ( ref deepSleepRateCount , enemy_class.deepSleepRateCount, "status_sleeping");
			checkStatus ( ref poisonRateCount , enemy_class.poisonRateCount, "status_poisoned");
			checkStatus ( ref bindRateCount , enemy_class.bindRateCount, "status_fixed");
			checkStatus ( ref stunRateCount , enemy_class.stunRateCount, "status_bound");
			checkStatus ( ref hasteRateCount, enemy_class.hasteRateCount, "status_quick");
			checkStatus ( ref slowRateCount, enemy_class.slowRateCount, "status_slow");
			// Runs after both speed statuses are checked: if both icons are present, both are
			// removed so that neither shows.
			EraseOverlap ("status_quick", "status_slow");
			checkStatus ( ref blindRateCount , enemy_class.blindRateCount, "status_blind");
			checkStatus ( ref weakenedRateCount , enemy_class.weakenedRateCount, "status_attack_down");
			checkStatus ( ref protectRateCount , enemy_class.protectRateCount, "status_defende_up");
			checkStatus ( ref silenceRateCount , enemy_class.silenceRateCount, "status_sealed");
			checkStatus ( ref invincibleRateCount , enemy_class.invincibleRateCount, "status_invincible");
			if(GameManager.instance.IsLobi)
			{
				checkStatus ( ref confuseRateCount , enemy_class.confuseRateCount, "status_lobi");
			}else if(GameManager.instance.IsUnity){
				checkStatus ( ref confuseRateCount , enemy_class.confuseRateCount, "status_music");
			}else{
				checkStatus ( ref confuseRateCount , enemy_class.confuseRateCount, "status_confused");
			}
			checkStatus ( ref hallucinatoryRateCount , enemy_class.hallucinatoryRateCount, "status_feared");
			checkStatus ( ref powerUpRateCount , enemy_class.powerUpRateCount, "status_attack_up");
			// The empty name makes checkStatus record the dormant count without touching the icon
			// list; IsDormant reads that count.
			checkStatus ( ref dormantRateCount , enemy_class.dormantRateCount, string.Empty);
			checkStatus ( ref sleepParalysisRateCount , enemy_class.sleepParalysisRateCount, "status_bound");
		}
	}
	
	/// <summary>
	/// Updates only the statuses whose keys are present in the JSON; an absent key leaves both the
	/// stored count and any icon as they were, so partial updates work.
	/// </summary>
	public void UpdateStatusIcon(Newtonsoft.Json.Linq.JObject json)
	{
		if (Mode == MODE.PLAYER) {
		
			if (PellevoLib.CS.JsonExtension.Contains(json, "sleepRateCount")) 		checkStatus ( ref sleepRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "sleepRateCount"), "status_sleeping");
			if (PellevoLib.CS.JsonExtension.Contains(json, "poisonRateCount")) 		checkStatus ( ref poisonRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "poisonRateCount"), "status_poisoned");
			if (PellevoLib.CS.JsonExtension.Contains(json, "bindRateCount")) 		checkStatus ( ref bindRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "bindRateCount"), "status_fixed");
			if (PellevoLib.CS.JsonExtension.Contains(json, "stunRateCount")) 		checkStatus ( ref stunRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "stunRateCount"), "status_bound");
			if (PellevoLib.CS.JsonExtension.Contains(json, "hasteRateCount")) 		checkStatus ( ref hasteRateCount, PellevoLib.CS.JsonExtension.Get<int>(json, "hasteRateCount"), "status_quick");
			if (PellevoLib.CS.JsonExtension.Contains(json, "slowRateCount")) 		checkStatus ( ref slowRateCount, PellevoLib.CS.JsonExtension.Get<int>(json, "slowRateCount"), "status_slow");
			if (PellevoLib.CS.JsonExtension.Contains(json, "blindRateCount")) 		checkStatus ( ref blindRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "blindRateCount"), "status_blind");
			if (PellevoLib.CS.JsonExtension.Contains(json, "weakenedRateCount")) 	checkStatus ( ref weakenedRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "weakenedRateCount"), "status_attack_down");
			if (PellevoLib.CS.JsonExtension.Contains(json, "protectRateCount")) 		checkStatus ( ref protectRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "protectRateCount"), "status_defende_up");
			if (PellevoLib.CS.JsonExtension.Contains(json, "silenceRateCount")) 		checkStatus ( ref silenceRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "silenceRateCount"), "status_sealed");
			if (PellevoLib.CS.JsonExtension.Contains(json, "invincibleRateCount")) 	checkStatus ( ref invincibleRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "invincibleRateCount"), "status_invincible");
			// The confuse key is checked once, and then the same GameManager flag order as in the
			// other paths picks the icon name.
			if (PellevoLib.CS.JsonExtension.Contains(json, "confuseRateCount")) {
				if(GameManager.instance.IsLobi){
					checkStatus ( ref confuseRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "confuseRateCount"), "status_lobi");
				}else if(GameManager.instance.IsUnity){
					checkStatus ( ref confuseRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "confuseRateCount"), "status_music");
				}else{
					checkStatus ( ref confuseRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "confuseRateCount"), "status_confused");
				}
			}
			if (PellevoLib.CS.JsonExtension.Contains(json, "hallucinatoryRateCount")) 	checkStatus ( ref hallucinatoryRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "hallucinatoryRateCount"), "status_feared");
			if (PellevoLib.CS.JsonExtension.Contains(json, "powerUpRateCount")) 		checkStatus ( ref powerUpRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "powerUpRateCount"), "status_attack_up");
			if (PellevoLib.CS.JsonExtension.Contains(json, "keepBraveRateCount")) 		checkStatus ( ref keepBraveRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "keepBraveRateCount"), "status_keep_brave");
		} else if (Mode == MODE.ENEMY) {
			if (PellevoLib.CS.JsonExtension.Contains(json, "sleepRateCount")) 		checkStatus ( ref sleepRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "sleepRateCount"), "status_sleeping");
			if (PellevoLib.CS.JsonExtension.Contains(json, "deepSleepRateCount")) 	checkStatus ( ref deepSleepRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "deepSleepRateCount"), "status_sleeping");
			if (PellevoLib.CS.JsonExtension.Contains(json, "poisonRateCount")) 		checkStatus ( ref poisonRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "poisonRateCount"), "status_poisoned");
			if (PellevoLib.CS.JsonExtension.Contains(json, "bindRateCount")) 		checkStatus ( ref bindRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "bindRateCount"), "status_fixed");
			if (PellevoLib.CS.JsonExtension.Contains(json, "stunRateCount")) 		checkStatus ( ref stunRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "stunRateCount"), "status_bound");
			if (PellevoLib.CS.JsonExtension.Contains(json, "hasteRateCount")) 		checkStatus ( ref hasteRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "hasteRateCount"), "status_quick");
			if (PellevoLib.CS.JsonExtension.Contains(json, "slowRateCount")) 		checkStatus ( ref slowRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "slowRateCount"), "status_slow");
			// This runs whether or not either speed key was present, so it can also act on icons
			// left from earlier updates.
			EraseOverlap ("status_quick", "status_slow");
			if (PellevoLib.CS.JsonExtension.Contains(json, "blindRateCount")) 		checkStatus ( ref blindRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "blindRateCount"), "status_blind");
			if (PellevoLib.CS.JsonExtension.Contains(json, "weakenedRateCount")) 	checkStatus ( ref weakenedRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "weakenedRateCount"), "status_attack_down");
			if (PellevoLib.CS.JsonExtension.Contains(json, "protectRateCount")) 		checkStatus ( ref protectRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "protectRateCount"), "status_defende_up");
			if (PellevoLib.CS.JsonExtension.Contains(json, "silenceRateCount")) 		checkStatus ( ref silenceRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "silenceRateCount"), "status_sealed");
			if (PellevoLib.CS.JsonExtension.Contains(json, "invincibleRateCount")) 	checkStatus ( ref invincibleRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "invincibleRateCount"), "status_invincible");
			if (PellevoLib.CS.JsonExtension.Contains(json, "confuseRateCount")) {
				if(GameManager.instance.IsLobi){
					checkStatus ( ref confuseRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "confuseRateCount"), "status_lobi");
				}else if(GameManager.instance.IsUnity){
					checkStatus ( ref confuseRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "confuseRateCount"), "status_music");
				}else{
					checkStatus ( ref confuseRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "confuseRateCount"), "status_confused");
				}
			}
			if (PellevoLib.CS.JsonExtension.Contains(json, "hallucinatoryRateCount")) 	checkStatus ( ref hallucinatoryRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "hallucinatoryRateCount"), "status_feared");
			if (PellevoLib.CS.JsonExtension.Contains(json, "powerUpRateCount")) 		checkStatus ( ref powerUpRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "powerUpRateCount"), "status_attack_up");
			if (PellevoLib.CS.JsonExtension.Contains(json, "dormantRateCount")) 		checkStatus ( ref dormantRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "dormantRateCount"), string.Empty);
			if (PellevoLib.CS.JsonExtension.Contains(json, "sleepParalysisRateCount")) 		checkStatus ( ref sleepParalysisRateCount , PellevoLib.CS.JsonExtension.Get<int>(json, "sleepParalysisRateCount"), "status_bound");
		}
	}

	/// <summary>
	/// Works like the ENEMY branch of UpdateStatusIcon, but reads from the given enemy data instead
	/// of looking one up by EnemyNo, and does not check Mode.
	/// </summary>
	public void UpdateEnemyStatusIcons(EnemyClass edata)
	{
		checkStatus ( ref sleepRateCount , edata.sleepRateCount, "status_sleeping");
		checkStatus ( ref deepSleepRateCount , edata.deepSleepRateCount, "status_sleeping");
		checkStatus ( ref poisonRateCount , edata.poisonRateCount, "status_poisoned");
		checkStatus ( ref bindRateCount , edata.bindRateCount, "status_fixed");
		checkStatus ( ref stunRateCount , edata.stunRateCount, "status_bound");
		checkStatus ( ref hasteRateCount, edata.hasteRateCount, "status_quick");
		checkStatus ( ref slowRateCount, edata.slowRateCount, "status_slow");
		EraseOverlap ("status_quick", "status_slow");
		checkStatus ( ref blindRateCount , edata.blindRateCount, "status_blind");
		checkStatus ( ref weakenedRateCount , edata.weakenedRateCount, "status_attack_down");
		checkStatus ( ref protectRateCount , edata.protectRateCount, "status_defende_up");
		checkStatus ( ref silenceRateCount , edata.silenceRateCount, "status_sealed");
		checkStatus ( ref invincibleRateCount , edata.invincibleRateCount, "status_invincible");
		if(GameManager.instance.IsLobi)
		{
			checkStatus ( ref confuseRateCount , edata.confuseRateCount, "status_lobi");
		}else if(GameManager.instance.IsUnity){
			checkStatus ( ref confuseRateCount , edata.confuseRateCount, "status_music");
		}else{
			checkStatus ( ref confuseRateCount , edata.confuseRateCount, "status_confused");
		}
		checkStatus ( ref hallucinatoryRateCount , edata.hallucinatoryRateCount, "status_feared");
		checkStatus ( ref powerUpRateCount , edata.powerUpRateCount, "status_attack_up");
		checkStatus ( ref dormantRateCount , edata.dormantRateCount, string.Empty);
		checkStatus ( ref sleepParalysisRateCount , edata.sleepParalysisRateCount, "status_bound");
	}
	
	/// <summary>
	/// Does nothing if the count is unchanged. On a change it stores the new value, then adds the
	/// icon name if the count is positive and the name is not yet listed, or removes it if the
	/// count is zero or negative.
	/// </summary>
	private void checkStatus (ref int rateCount, int rawCount, string target)
	{
		if (rateCount != rawCount) {
			rateCount = rawCount;
			if(target != string.Empty){
				if (rateCount > 0) {
					if (!Icons.Contains (target))
						Icons.Add (target);
				} else {
					Icons.Remove (target);
				}
			}
		}
	}
	
	/// <summary>
	/// Because checkStatus reacts only to changes, icons removed here stay hidden until one of the
	/// two matching counts changes again.
	/// </summary>
	private void EraseOverlap (string target1, string target2)
	{
		if (Icons.Contains (target1) && Icons.Contains (target2)) {
			Icons.Remove (target1);
			Icons.Remove (target2);
		}
	}

	/// <summary>
	/// True while the stored sleep, deep sleep, stun or sleep paralysis count is positive.
	/// </summary>
	public bool IsFreeze ()
	{
		return sleepRateCount > 0 || deepSleepRateCount > 0 || stunRateCount > 0 || sleepParalysisRateCount > 0;
	}

	/// <summary>
	/// Reads the count stored through the empty-icon path, so it works even though dormant has no
	/// icon.
	/// </summary>
	public bool IsDormant ()
	{
		return dormantRateCount > 0;
	}
}
