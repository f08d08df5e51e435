/*
 * A home-screen button set up from a JSON string: it downloads its background image from a URL,
 * sizes its texture and collider to the image, moves under a chosen parent at a given position,
 * and once loading has ended, a click opens the JSON's action URL.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;

public class CustomButton : MonoBehaviour {

	public string button_name;
	
	/// <summary>
	/// Last JSON applied; new input is compared with it so that identical JSON does not reload the
	/// image, and empty means the button is hidden.
	/// </summary>
	private string my_json = string.Empty;
	private string image_url;
	private string action_str;
	private string _parent;
	private int pos_x;
	private int pos_y;

	//ボタン画像のロードが完了したか
	private bool isLoad = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// クリック処理
	/// </summary>
	private void OnClick() {

		// Clicks before the image coroutine ends are ignored; the flag is also set when the load
		// fails.
		if(!isLoad)
			return;

		if (!string.IsNullOrEmpty (action_str)) {
			SoundManager.PlaySE("button_on");
			HomeManager.Instance.OpenUrl(action_str);
		}
	}

	/// <summary>
	/// ボタンの生成
	/// </summary>
	public void SetButton(string json_data, bool is_refresh = false)
	{
		// Clearing the stored JSON forces a reload even when the same JSON arrives again.
		if(is_refresh)
		{
			my_json = string.Empty;
		}

		if (!my_json.Equals (json_data)) {
			my_json = json_data;

			if(!string.IsNullOrEmpty(my_json)) {
                // Reads the keys image, action, pos_x, pos_y and parent.
                JObject json = JsonConvert.DeserializeObject<JObject>(my_json);
                this.image_url = (string)(json["image"]);
                this.action_str = (string)(json["action"]);
				this.pos_x = (int)json["pos_x"];
				this.pos_y = (int)json["pos_y"];
				this._parent = (string)(json["parent"]);

                //ボタン画像生成
				StartCoroutine(this.MakeButton());
			}
			else
			{
				// Empty JSON hides the button by scaling it to zero.
				this.transform.localScale = Vector3.zero;
			}
		}

		// Non-empty JSON shows the button at full scale at once, even before the image has loaded.
		if(!string.IsNullOrEmpty(my_json))
            this.transform.localScale = Vector3.one;
	}

    /// <summary>
    /// ボタンの生成
    /// </summary>
    public void SetButtonForce(string json_data)
    {
    }

	private IEnumerator MakeButton()
	{
		GameObject back = this.transform.FindChild("Background").gameObject;
		if (back != null) {
			UITexture back_texture = back.GetComponent<UITexture>();
			if(back_texture != null) {
				// Downloads the image; the coroutine resumes when the download completes.
				WWW wwwLocal = new WWW(this.image_url);
				yield return wwwLocal;

				//画像ロード成功
				if(wwwLocal.error == null)
				{
					back_texture.width = wwwLocal.texture.width;
					back_texture.height = wwwLocal.texture.height;
					back_texture.mainTexture = wwwLocal.texture;
					
					// The collider matches the image size, so the whole image takes clicks.
					this.gameObject.GetComponent<BoxCollider>().size = new Vector3((float)back_texture.width, (float)back_texture.height, 0.0f);

					// An empty parent places the button under the home panel, the value this keeps
					// its current parent, and any other value names a child of the top UI anchor.
					if(string.IsNullOrEmpty(this._parent))
					{
						this.transform.parent = HomeManager.Instance.panelHome.transform;
					}
					else if(this._parent != "this")
					{
						this.transform.parent = HomeManager.Instance.anchorUITop.transform.FindChild(this._parent);
					}
					
					this.transform.localPosition = new Vector3(this.pos_x, this.pos_y, 0.0f);
					this.transform.localScale = Vector3.one;
				}
				else
				{
					//画像ロード失敗
					this.my_json = string.Empty;
					// A failed load clears the stored JSON, so the same JSON is retried on the
					// next SetButton call, and the button stays hidden.
					this.transform.localScale = Vector3.zero;
				}
			}
		}

		this.isLoad = true;

		yield return 0;
	}

}
