/*
 * Dialog that edits a SortOption. Each button is tied to an enum value through the text after ':'
 * in its GameObject name. Filter buttons flip bits in FilterKey and redraw while the dialog stays
 * open, and a sort button sets the key or flips the direction and then closes. Close passes this
 * component to OnClose, so the caller reads the edited Option there.
 */
using UnityEngine;

public class MonsterSortButtonManager : MonoBehaviour
{
	public UILabel TitleLabel;
	public UIButton[] FilterButtons;
	public UIButton[] SortButtons;

	public SortOption Option;
	public System.Action<MonsterSortButtonManager> OnClose;

	void Update ()
	{
	}

	public void Open(SortOption opt, string title)
	{
		TitleLabel.text = "ソート/フィルタ設定 [FFFF00] (" + title + "用 )[FFFFFF]";

		// A null option is replaced by a new default one; otherwise the given object is kept and
		// the button handlers change it in place.
		if (opt == null)
			opt = new SortOption ();

		Option = opt;
		Refresh (Option);

		this.gameObject.SetActive (true);
		DialogManager.Open (GetComponent<UIPanel>());
		AndroidBackKeyManager.Push (this.gameObject, "Close");
	}

	public void Close()
	{
		// Called before the dialog hides, so the listener still sees the final Option.
		if (OnClose != null)
			OnClose (this);

		this.gameObject.SetActive (false);
		DialogManager.Close ();
		AndroidBackKeyManager.Pop ();
	}

	void Refresh(SortOption opt)
	{
		foreach (var button in FilterButtons) { 
			// Button names must be like "Prefix:KEY" with KEY an enum member name; a name without
			// ':' makes the index fail, and an unknown key makes Enum.Parse throw.
			var key = button.name.Split(':')[1];
			var filter = (FilterKey)System.Enum.Parse(typeof(FilterKey), key);
			var label = button.transform.FindChild ("Label").GetComponent<UILabel> ();

			// Keys at or above ATTRIBUTE_FIRE are shown by swapping sprites, and lower keys by
			// dimming the colour and the label alpha.
			if (filter >= FilterKey.ATTRIBUTE_FIRE) {
				// 属性フィルタ
				button.normalSprite = button.normalSprite;
				// FilterKey is a bit set, and a button is lit when its bit is present.
				if ((opt.FilterKey & filter) != 0) {
					button.normalSprite = "button_round_green";
					button.defaultColor = Color.white;
				} else {
					button.normalSprite = "button_lock";
					button.defaultColor = Color.gray;
				}
			} else {
				// その他のフィルタ
				if ((opt.FilterKey & filter) != 0) {
					button.defaultColor = Color.white;
					label.alpha = 1.0f;
				} else {
					button.defaultColor = new Color(0.39f, 0.39f, 0.39f);
					label.alpha = 0.5f;
				}
			}
		}
		foreach (var button in SortButtons) {
			var key = button.name.Split(':')[1];
			var sort = (SortKey)System.Enum.Parse(typeof(SortKey), key);
			var sprite = button.GetComponent<UISprite> ();
			var arrow = button.transform.FindChild ("Label(Arrow)").gameObject;

			// Only the current sort key is highlighted and shows an arrow: ▼ for descending, ▲ for
			// ascending.
			if (Option.SortKey == sort) {
				sprite.spriteName = "button_general_rectangle_green";
				arrow.SetActive (true);
				if (Option.IsDesc) {
					arrow.GetComponent<UILabel>().text = "▼";
				} else {
					arrow.GetComponent<UILabel>().text = "▲";
				}
			} else {
				sprite.spriteName = "button_general_rectangle";
				arrow.SetActive(false);
			}
		}
	}

	public void OnFilterButtonPushed()
	{
		SoundManager.PlaySE ("button_on");
		var button = UIButton.current;
		var key = button.name.Split(':')[1];
		var filter = (FilterKey)System.Enum.Parse(typeof(FilterKey), key);
		// XOR flips only this button's bit, e.g. 0b0110 ^ 0b0010 gives 0b0100.
		Option.FilterKey ^= filter;
		Refresh (Option);
	}

	public void OnSortButtonPushed()
	{
		SoundManager.PlaySE ("button_on");
		var button = UIButton.current;
		var key = button.name.Split(':')[1];
		var sort = (SortKey)System.Enum.Parse(typeof(SortKey), key);
		// Pressing the current key again flips the direction, while a new key always starts
		// descending.
		if (Option.SortKey == sort) {
			Option.IsDesc = !Option.IsDesc;
		} else {
			Option.SortKey = sort;
			Option.IsDesc = true;
		}
		Close ();
	}

	public void OnCloseButtonPushed()
	{
		SoundManager.PlaySE ("button_on");
		Close ();
	}
}
