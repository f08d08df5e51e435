/*
 * Shows the child container for the user's stored previous house image, or plays a level-up
 * animation between the two house sprites. SetChangeHouseDemo copies HouseImage into
 * HouseImagePrev, so a later SetNowHouse shows the new house; IsDemo reports whether that
 * animation is still running.
 */
using UnityEngine;

/*
	家のアニメーション
*/
public class HouseManager : MonoBehaviour {

	private GameObject changeAnime;
	
	/// <summary>
	/// Starting at -1 makes the first SetNowHouse scan the children unless HouseImagePrev is also
	/// -1.
	/// </summary>
	private int house_image_id = -1;
	
	void Start () 
	{

	}   

	void Update () 
	{
	}

	public void SetNowHouse()
	{
		int house_image = PellevoLib.CS.Singleton<UserData>.Instance.HouseImagePrev;
		if (house_image != house_image_id) {
			house_image_id = house_image;
			// For example, 3 gives "Container(House_03)".
			string name = string.Format("Container(House_{0:D2})",house_image);
			foreach (Transform child in this.transform) {
				if (child.name == name) {
					child.gameObject.SetActive(true);
				} else {
					child.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void SetChangeHouseDemo()
	{
		string name = "Container(HouseLevelUp)";
		int current_level = PellevoLib.CS.Singleton<UserData>.Instance.HouseImage;
		PellevoLib.CS.Singleton<UserData>.Instance.HouseImagePrev=PellevoLib.CS.Singleton<UserData>.Instance.HouseImage;
		// With current level 5, the sprites become house_05 (next) and house_04 (current).
		int prev_level = current_level - 1;
		foreach (Transform child in this.transform) {
			if (child.name == name) {
				child.gameObject.SetActive(true);
				child.gameObject.GetComponent<Animation>().Play();
				changeAnime = child.gameObject;
				changeAnime.transform.FindChild("Container(Next)/Sprite(Next)").gameObject.GetComponent<UISprite>().spriteName = "house_"+current_level.ToString("D2");
				changeAnime.transform.FindChild("Container(Current)/Sprite(Current)").gameObject.GetComponent<UISprite>().spriteName = "house_"+prev_level.ToString("D2");					
			} else {
				child.gameObject.SetActive(false);
			}

		}
	}
	
	public bool IsDemo()
	{
		// Stays false until SetChangeHouseDemo has found the level-up container.
		return changeAnime != null && changeAnime.GetComponent<Animation>().isPlaying;
	}
}
