/*
 * Each frame, this compares the fangs equipped in UserData with the ids it last recorded per slot,
 * and asks the child panel's MonsterMenuBeltManagerFang to redraw when any slot differs. The panel
 * writes those ids back through SetCardId, using -1 for an empty slot, so the redraw stops once
 * the panel has caught up. SetMode only stores the mode and reactivates the panel, and
 * OpenMonsterInfo opens the detail window for the slot named by the pressed button.
 */
using UnityEngine;
using PellevoLib.CS;

public class MonsterMenuBeltManager : MonoBehaviour
{

    public enum MODE
    {
        NONE,
        NORMAL
    }

    private MODE mode;

    /// <summary> 通常メニュー </summary>
    public GameObject NormalPanel;

    bool updateFlag;

    /// <summary>
    /// Starts as all zeros, and zero differs from -1, so an empty slot triggers a redraw on the
    /// first Update.
    /// </summary>
    long[] card_id = new long[5];

    // Update is called once per frame
    void Update()
    {
        // UserDataの変更を確認して更新するかどうかのフラグをcheckする
        updateFlag = false;
        // The same index reads EquipFangs and card_id, so both need at least as many entries as
        // the panel has objects.
        for (int i = 0; i < NormalPanel.GetComponent<MonsterMenuBeltManagerFang>().objects.Length; i++)
        {
            // Filled slots are compared by id, and a slot that becomes empty triggers a redraw
            // until its recorded id is -1.
            if (UserData.Instance.EquipFangs[i] != null && card_id[i] != UserData.Instance.EquipFangs[i].Id)
            {
                updateFlag = true;
            }
            else if (UserData.Instance.EquipFangs[i] == null && card_id[i] != -1)
            {
                updateFlag = true;
            }
        }

        if (updateFlag)
        {
            // サブメニュー
            NormalPanel.GetComponent<MonsterMenuBeltManagerFang>().UpdateFang();
        }
    }

    void OnEnable()
    {
        NormalPanel.SetActive(true);
    }

    public void SetMode(MODE mode)
    {
        if (this.mode == mode) {
            return;
        }

        this.mode = mode;

        // 初回Updateより先でモードが切り替わるとPanelのActive状態がおかしくなる
        if (!this.NormalPanel.activeSelf) {
            // Replacing the array with zeros discards the recorded ids, so the next Update redraws
            // any slot whose state no longer matches.
            card_id = new long[NormalPanel.GetComponent<MonsterMenuBeltManagerFang>().objects.Length];
        }

        NormalPanel.SetActive(true);
    }

    public MODE GetMode()
    {
        return mode;
    }

    public void SetCardId(int index, long cardNo)
    {
        // An out-of-range index is ignored without error.
        if (index < 0 || card_id.Length <= index) {
            return;
        }

        card_id[index] = cardNo;
    }

    /// <summary>
    /// モンスター詳細ウィンドウオープン
    /// </summary>
    public void OpenMonsterInfo()
    {
        string num = UIButton.current.name;
        // The slot number comes from the last two characters of the button name: a name ending in
        // "03" gives 3, which opens EquipFangs[2]. int.Parse throws if those characters are not
        // digits.
        int index = int.Parse(num.Substring(num.Length-2, 2));
        MonoSingleton<HomeManager>.instance._monsterManager._detailManager.Open(UserData.Instance.EquipFangs[index - 1], 3);
    }
}
