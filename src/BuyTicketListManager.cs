/*
 * Builds a vertical list of emerald-shop exchange rows from the server item list and runs the
 * purchase flow for them. Start finds a template child and builds the list, and each later enable
 * rebuilds it; every row is a clone named after its item id. BuyTicketConfirm reads the clicked
 * UIButton, recovers the item id from its grandparent's name, asks for confirmation and checks the
 * emerald balance before BuyTicket posts the request. The reply updates the shared user data,
 * opens a completion dialog and rewrites the bought row's owned count.
 */
using UnityEngine;
using System.Collections.Generic;
using PellevoLib;
using PellevoLib.CS;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FiveRocksUnity;

public class BuyTicketListManager : MonoBehaviour {
	
	/// <summary>
	/// Template row cloned for each shop item; clones are switched on explicitly, so the template
	/// itself can stay hidden.
	/// </summary>
	private GameObject ticketButtonBase;
	/// <summary>
	/// Set only after the first build in Start, so that OnEnable does not build before the template
	/// has been found.
	/// </summary>
	private bool is_ready = false;
	/// <summary>
	/// Clones currently shown; they are destroyed and cleared on each rebuild and searched by name
	/// after a purchase.
	/// </summary>
	private List<GameObject> ticketButtons = new List<GameObject>();

	// Use this for initialization
	void Start () {
		// The template must be a direct child named TicketButtonBase; it is looked up once and
		// reused by every rebuild.
		this.ticketButtonBase = base.transform.FindChild("TicketButtonBase").gameObject;
		refreshButtons();

		this.is_ready = true;
	}

	void OnEnable () {

		// Unity calls OnEnable before Start on the first activation, so that build is left to
		// Start and the list is not built twice.
		if(this.is_ready == false)
		{
			return;
		}

		refreshButtons();
	}

	void Update () {
	
	}

	private void refreshButtons()
	{
		if(ticketButtons.Count > 0)
		{
			foreach (var ticketButton in ticketButtons)
			{        
				// Destroy takes effect at the end of the frame, so the old rows still exist while
				// the new ones are being created.
				UnityEngine.Object.Destroy(ticketButton);
			}
		}

		ticketButtons.Clear();

		// Row index; each row sits 120 units below the previous one, so the third item (counter 2)
		// is placed at y = -240.
		int counter = 0;
		foreach (UserData.EmeraldShopItem serverData in UserData.EmeraldShopItem.All)
		{
			makeTikcetButton(counter,
			                 serverData.Id,
			                 serverData.Name,
			                 serverData.Desc,
			                 serverData.StackItemId,
			                 serverData.Price,
			                 serverData.RequireHomeLevel);

			counter++;
		}
	}

	private void makeTikcetButton(int counter,
	                              string id,
	                              string name,
	                              string desc,
	                              int stack_item_id,
                                  int price,
	                              int req_lv)
	{
		// The clone keeps the template's active state, so it is switched on here.
		GameObject obj = (GameObject)Instantiate(this.ticketButtonBase);
		obj.SetActive(true);
		// The item id becomes the object name; BuyTicketConfirm and BuyTicket find the row by this
		// name.
		obj.name = id;
		// Setting parent keeps the world transform, so local position and scale are reset right
		// after.
		obj.transform.parent = this.gameObject.transform;
		obj.transform.localPosition = new Vector3(0.0f, -120 * counter, 0.0f);
		obj.transform.localScale = Vector3.one;

		obj.transform.FindChild("Sprite(Base)/Label(Name)").gameObject.GetComponent<UILabel>().text = name;
		obj.transform.FindChild("Sprite(Base)/Label(Desc)").gameObject.GetComponent<UILabel>().text = desc;
		obj.transform.FindChild("Sprite(Base)/Button(Change)/Sprite(Emerald)/Label").gameObject.GetComponent<UILabel>().text = "" + price + "個";

		UISprite item_icon_sprite = obj.transform.FindChild("Sprite(Base)/Sprite(Icon)").gameObject.GetComponent<UISprite>();
		// The icon name is built from the stack item id, e.g. id 5 gives mc_stack_item5; the atlas
		// is replaced only when the icon manager returns one, otherwise the template's atlas
		// stays.
		item_icon_sprite.spriteName = "mc_stack_item" + stack_item_id;
		UIAtlas item_icon_atlas = MapChipsIconManager.Instance.GetAtlas(item_icon_sprite.spriteName);
		if ( item_icon_atlas != null ) { 
			item_icon_sprite.atlas = item_icon_atlas;
		}

		// Owned count of the item this row grants, read from the shared user data when the row is
		// built.
		UserData.StackItem stackItem = PellevoLib.CS.Singleton<UserData>.Instance.FindStackItemById(stack_item_id);
		obj.transform.FindChild("Sprite(Base)/Sprite(Icon)/Label(Num)").gameObject.GetComponent<UILabel>().text = "" + stackItem.Num + "個所持";

		//レベル判定
		if(PellevoLib.CS.Singleton<UserData>.Instance.HouseLevel < req_lv)
		{
			// When the home level is below the item's required level, the limit overlay is shown
			// with that level; otherwise it is hidden, since the clone copies the template's
			// overlay state.
			obj.transform.FindChild("Sprite(Base)/Sprite(Limit)").gameObject.SetActive(true);
			obj.transform.FindChild("Sprite(Base)/Sprite(Limit)/Label").gameObject.GetComponent<UILabel>().text = "ホームLv" + req_lv + "\nが必要です";
		} else {
			obj.transform.FindChild("Sprite(Base)/Sprite(Limit)").gameObject.SetActive(false);
		}

		ticketButtons.Add(obj);
	}

	public void BuyTicketConfirm()
	{
		// The clicked button sits two transform levels below the row, whose name is the item id
		// set in makeTikcetButton.
		string itemId = UIButton.current.transform.parent.parent.gameObject.name;

		// Linear search of the shop list for the clicked id; nothing happens if no item matches.
		foreach (UserData.EmeraldShopItem serverData in UserData.EmeraldShopItem.All)
		{
            UserData.EmeraldShopItem item = serverData;
			if(item.Id == itemId)
			{
				// The purchase proceeds only when the callback receives 0; the balance is checked
				// then, so an item priced 30 needs at least 30 emeralds, and a shortfall closes
				// the enclosing dialog two levels up and opens the no-emerald dialog.
				CommonDialog.Instance.Open2("アイテム交換確認", "\nエメラルド" + item.Price +"個を使って\n「" + item.Name + "」\nに交換します。\n\n交換してもよろしいですか？", delegate(int n) {
					if ( n == 0 ) {
						if(PellevoLib.CS.Singleton<UserData>.Instance.Emerald >= item.Price)
						{
							BuyTicket(itemId);
						}
						else
						{ 
							transform.parent.parent.gameObject.GetComponent<GeneralDialogManager>().OnClose();

							MonoSingleton<HomeManager>.instance.OpenNoEmeraldDialog();
						} 
					}
				}, "はい", "いいえ");

                SoundManager.PlaySE("button_on");
				break;
			}
		}
	}

	public void BuyTicket(string item_id) {
		// The request body carries only the item id.
		JObject request = new JObject();
		request.Add("id", item_id);

		// The analytics event is sent before the request, so it is recorded whatever the server
		// answers.
		FiveRocks.TrackEvent("emerald", "buy_ticket", item_id, "", -1);
		// The callback applies the returned present_result to the shared user data before anything
		// below reads the new balance or counts.
		WebApiManager.instance.Request("shop/buy_emerald_shop_item", request, delegate(JToken res) {

			UserData.PresentCommandResult update = PellevoLib.CS.JsonUtil.Deserialize<UserData.PresentCommandResult>(res["present_result"]);
			update.UpdateUserData(PellevoLib.CS.Singleton<UserData>.Instance);

            //Emeraldの解析
            FiveRocksHelper.Emerald(PellevoLib.CS.Singleton<UserData>.Instance.Emerald);

			// Finds the bought item again for the price and name shown in the completion dialog.
			foreach (UserData.EmeraldShopItem serverData in UserData.EmeraldShopItem.All)
			{
				if(serverData.Id == item_id)
				{

					// The item with id changejewel offers a jump to the monster screen; every
					// other item offers a jump to the event screen.
					if(item_id == "changejewel")//ドラ子商会の場合はモンスターパレットに飛ばす
					{
						CommonDialog.Instance.Open2("アイテム交換完了", "\nエメラルド" + serverData.Price +"個を使って\n「" + serverData.Name + "」\nを手に入れました。", delegate(int n) {
							if ( n == 0 ) {
								transform.parent.parent.gameObject.GetComponent<GeneralDialogManager>().OnClose();
								MonoSingleton<HomeManager>.instance.OnPushButtonGotoMonster();
							}

							// These two calls run whichever button is pressed: the home screen's
							// user display is forced to refresh and the special cut-in check
							// restarts.
							MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
							MonoSingleton<HomeManager>.instance.StartCheckSpecialCutin();

						}, "ファング", "閉じる");
					}
					else
					{
						CommonDialog.Instance.Open2("アイテム交換完了", "\nエメラルド" + serverData.Price +"個を使って\n「" + serverData.Name + "」\nを手に入れました。", delegate(int n) {
							if ( n == 0 ) {
								transform.parent.parent.gameObject.GetComponent<GeneralDialogManager>().OnClose();
								MonoSingleton<HomeManager>.instance.OnPushButtonGotoEvent();
							}

							MonoSingleton<HomeManager>.instance.UpdateUserAllForce();
							MonoSingleton<HomeManager>.instance.StartCheckSpecialCutin();

						}, "イベント", "閉じる");
					}

					// Only the bought row's owned-count label is rewritten; the other rows keep
					// their values until the next rebuild.
					if(ticketButtons.Count > 0)
					{
                        foreach (var ticketButton in ticketButtons)
                        {
                            if(ticketButton.name == item_id)
                            {
                                UserData.StackItem stackItem = PellevoLib.CS.Singleton<UserData>.Instance.FindStackItemById(serverData.StackItemId);
							    ticketButton.transform.FindChild("Sprite(Base)/Sprite(Icon)/Label(Num)").gameObject.GetComponent<UILabel>().text = "" + stackItem.Num + "枚所持";

                                break;
                            }
                        }
					}

                    SoundManager.PlaySE("getItem");
					break;
				}
			}


		});
	}

}
