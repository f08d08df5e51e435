/*
 * Collects an invite code through a native prompt, registers it with the server, and shows the
 * outcome in a common dialog. startDialog shows the panel and registers endDialog with the Android
 * back-key stack, and endDialog undoes both and notifies the HomeManager found by name. On
 * success, the emerald, gold and scale values are captured before the server's action result is
 * applied, so each change can be tracked as a difference.
 */
using UnityEngine;

public class InviteDialogManager : MonoBehaviour
{
	public UILabel messageLabel;
    public GameObject buttonOk;
	public GameObject buttonCancel;
	public GameObject buttonClose;

	/// <summary>
	/// Passed to the prompt as its default text; nothing in this class assigns it, so the prompt
	/// opens empty.
	/// </summary>
	string inputCode = string.Empty;

	//ダイアログ開く
	public void startDialog()
	{
		SoundManager.PlaySE("button_on");
		transform.gameObject.SetActive( true );
		// The back key calls endDialog by this name, so that method must keep its name; endDialog
		// pops this entry.
		AndroidBackKeyManager.Push(gameObject, "endDialog");
	}
	
	//ダイアログ閉じる
	public void endDialog()
	{
		SoundManager.PlaySE("button_on");
		transform.gameObject.SetActive( false );
        GameObject.Find("_HomeManager").GetComponent<HomeManager>().OnInviteDialogClose();
		AndroidBackKeyManager.Pop();
	}

	public void OnOk()
    {
        SoundManager.PlaySE("button_on");
		NativeDialogs.Instance.ShowPromptMessageBox(
			StringManager.GetString( "System:INVITE" ),
			StringManager.GetString( "System:INVITE_INPUT" ),
			inputCode,
			new string[] { "Ok", "Cancel" },
			true,
			(prompt, button) =>
			{
				// An empty or null button label counts as Ok and the entered text is still
				// submitted; only another label, such as Cancel, closes the dialog without a
				// request.
				if (button == "Ok" || button == string.Empty || button == null)
				{
					registerInviteId(prompt);
				}
				else
				{
					endDialog();
				}
			}
		);
	}

	void registerInviteId(string inviteId)
	{
		var request = new Newtonsoft.Json.Linq.JObject();
		request["invite_id"] = inviteId;
		WebApiManager.Instance.Request("/user/register_invite_id", request, res =>
		{
			{
				string code = (string)res["result"];
				if (code == "success")
				{
					FiveRocksUnity.FiveRocks.TrackEvent("others", "register_invite_id", inviteId, string.Empty, 1);

					// Taken before UpdateUserData so each tracked delta below is new minus old;
					// for example, 120 emeralds before and 150 after reports 30.
					int prevStamina = PellevoLib.CS.Singleton<UserData>.Instance.Emerald;
					int prevGold    = PellevoLib.CS.Singleton<UserData>.Instance.Gold;
					int prevScale    = PellevoLib.CS.Singleton<UserData>.Instance.Scale;

					var result   = PellevoLib.CS.JsonUtil.Deserialize<UserData.PresentCommandResult>(res["action_result"]);
					string msg = string.Format(StringManager.GetString( "System:INVITE_SUCCESS" ), result.Action.ToDescriptionString(false));
                    result.UpdateUserData(PellevoLib.CS.Singleton<UserData>.Instance);

				    MonoSingleton<HomeManager>.instance.updateStaminaInfo(true);

					if (prevStamina != PellevoLib.CS.Singleton<UserData>.Instance.Emerald)
					{
						FiveRocksHelper.Emerald( PellevoLib.CS.Singleton<UserData>.Instance.Emerald );
						FiveRocksUnity.FiveRocks.TrackEvent("emerald", "invite", inviteId, string.Empty, PellevoLib.CS.Singleton<UserData>.Instance.Emerald - prevStamina);
					}

					if (prevGold != PellevoLib.CS.Singleton<UserData>.Instance.Gold)
					{
						FiveRocksHelper.Gold( PellevoLib.CS.Singleton<UserData>.Instance.Gold );
						FiveRocksUnity.FiveRocks.TrackEvent("gold", "invite", inviteId, string.Empty, PellevoLib.CS.Singleton<UserData>.Instance.Gold - prevGold);
					}

					if (prevScale != PellevoLib.CS.Singleton<UserData>.Instance.Scale)
					{
						FiveRocksHelper.Scale( PellevoLib.CS.Singleton<UserData>.Instance.Scale );
						FiveRocksUnity.FiveRocks.TrackEvent("scale", "invite", inviteId, string.Empty, PellevoLib.CS.Singleton<UserData>.Instance.Scale - prevScale);
					}

					CommonDialog.Instance.Open ( StringManager.GetString( "System:INVITE" ), msg, null, "閉じる"  );

					// Marks today's invite as used locally once the reward has been applied.
					PellevoLib.CS.Singleton<UserData>.Instance.InviteInfo.UsedInToday = true;
				}
				else
				{
					// The error text key is built from the server result, so a result of "expired"
					// looks up System:INVITE_EXPIRED.
					string errstr = "System:INVITE_" + ((string)res["result"]).ToUpper();
					FiveRocksUnity.FiveRocks.TrackEvent("others", "register_invite_id", (string)res["result"], inviteId, 0);
					CommonDialog.Instance.Open ( StringManager.GetString( "System:ERROR" ), StringManager.GetString( errstr ), null, "閉じる"  );
				}
			}

			// Runs after both success and failure, so the dialog closes once any response arrives.
			endDialog();
		}
		, null
		);
	}

	public void OnCancel()
	{
		endDialog();
	}

	public void OnClose()
	{
		endDialog();
	}
}
