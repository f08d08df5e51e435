/*
 * Redraws each belt slot from UserData.Instance.EquipFangs. For a filled slot it sets the icon
 * from its atlas, the back sprite by property and rarity, and the kind frame, then hands the fang
 * to the slot's MonsterButtonSimple. For an empty slot it hides both sprites and passes null. Each
 * slot reports its drawn id, or -1 when empty, to the MonsterMenuBeltManager on the parent object,
 * which stops that manager's Update from asking for the same redraw again. It runs on enable and
 * whenever the parent calls it.
 */
using UnityEngine;
using PellevoLib.CS;

public class MonsterMenuBeltManagerFang : MonoBehaviour
{

    public MonsterMenuBeltManagerFangObject[] objects;

    void OnEnable()
    {
        UpdateFang();
    }

    /// <summary>
    /// カードの状態更新
    /// </summary>
    public void UpdateFang()
    {
        MonsterFang[] equipFangs = UserData.Instance.EquipFangs;

        for (int i = 0; i < objects.Length; i++)
        {
            // The icon is cleared first, so both the sprite and the button's normal sprite stay
            // empty unless the atlas lookup below succeeds.
            objects[i].spriteMonster.spriteName = string.Empty;
            objects[i].spriteMonster.transform.
                parent.gameObject.GetComponent<UIButton>().normalSprite = objects[i].spriteMonster.spriteName;

            // EquipFangs must have at least one entry per object.
            MonsterFang fang = equipFangs[i];

            if (fang != null) {
                // Recording the drawn id here is what the parent's per-frame comparison checks
                // against.
                gameObject.transform.parent.gameObject.GetComponent<MonsterMenuBeltManager>().SetCardId(i, fang.Id);
                objects[i].spriteMonster.gameObject.SetActive(true);

                // For example, CardId 12 gives the name "fang_icon_12", which is used both to find
                // the atlas and as the sprite name.
                string iconName = "fang_icon_" + fang.CardId;
                UIAtlas atlas = FangIconManager.Instance.GetAtlas(iconName);
                if (atlas != null) {
                    objects[i].spriteMonster.atlas = atlas;
                    objects[i].spriteMonster.spriteName = iconName;
                }

                // This copies whatever name was set above, which is empty when no atlas was found.
                objects[i].spriteMonster.transform.
                    parent.gameObject.GetComponent<UIButton>().normalSprite = objects[i].spriteMonster.spriteName;

                string fangBackName = FangIconManager.Instance.GetFangBackSpriteName(fang.Property, fang.Rarity);
                objects[i].spriteMonster.transform.FindChild("Sprite(Back)").
                    gameObject.GetComponent<UISprite>().spriteName = fangBackName;

                objects[i].spriteFang.gameObject.SetActive(true);

                // A property not listed in getFangKindName leaves the frame sprite name empty.
                objects[i].spriteFang.spriteName = getFangKindName(fang.Property);

                objects[i].spriteMonster.transform.parent.gameObject.
                    GetComponent<MonsterButtonSimple>().SetMonster(fang);
            }
            else {
                gameObject.transform.parent.gameObject.GetComponent<MonsterMenuBeltManager>().SetCardId(i, -1);
                objects[i].spriteMonster.gameObject.SetActive(false);
                objects[i].spriteFang.gameObject.SetActive(false);

                objects[i].spriteMonster.transform.parent.gameObject.GetComponent<MonsterButtonSimple>().SetMonster(null);
            }
        }
    }

    private string getFangKindName(string property)
    {
        switch (property) {
        case "NONE":
            return "fang_base_none";
        case "FIRE":
            return "fang_base_red";
        case "WATER":
            return "fang_base_blue";
        case "TREE":
            return "fang_base_green";
        case "LIGHT":
            return "fang_base_light";
        case "DARK":
            return "fang_base_dark";
        default:
            return string.Empty;
        }
    }
}
