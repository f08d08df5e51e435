/*
 * Shows the friend gacha results as a grid of shrine cells that open one by one. MakeResultHokora
 * is called once per result to build a cell and record the highest index, StartOpenHokora shows
 * the screen, and each OnNext press reveals the next cell. After a reveal, Update waits
 * hokora_open_durationtime, plays the home manager's gacha effect and lets input through again. In
 * the skip mode started by AllSkip it instead reveals the next cell every interval. Once every
 * cell is open isFinish is set, and the next OnNext destroys the cells and returns to the friend
 * room.
 */
using System.Collections.Generic;
using UnityEngine;
using PellevoLib.CS;



public class FriendGachaPreManager : MonoBehaviour
{
    const int column = 2;                           // 列数
    const int row = 4;                              // 行数
    /// <summary>
    /// Stays -1 until a result is made, so StartOpenHokora does nothing without results; afterwards
    /// it holds the last make_no.
    /// </summary>
    int hokora_open_max = -1;                       // 開く場合のガチャ番号(0はじまり)
    float hokora_open_durationtime = 0.6f;          // 開くごとのアニメーションの時間

    public GameObject scrollView;                   // ガチャ画面のスクロールビュー
    public UILabel labelBonusLevel;                 // ボーナスの場合のレベル表示ラベル

    [UnityEngine.SerializeField]
    GameObject spriteHokoraPrefab;                  // prefab/gacha_fang_result

    List<GameObject> objHokoras = new List<GameObject>();

    public GameObject buttonSkip;                   // 演出スキップボタン

    int hokora_open_counter = 0;                    // 開く場合のカウンタ
    /// <summary>
    /// True while a reveal is in progress. It blocks OnNext until Update clears it, and it stays
    /// true for the whole skip sequence.
    /// </summary>
    bool is_open = false;                           // ガチャ開度
    float hokora_open_starttime;                    // アニメーションの開始時間
    bool is_skip_demo = false;                      // スキップ演出が開始しているかどうか

    public bool isFinish = false;                   // ガチャリザルトが全て開いたかどうか

    //=============================================================
    //MonoBehaviour
    //=============================================================
    void Start()
    {

    }

    void Update()
    {
        // Acts only after a reveal and once the interval has passed, e.g. with the default 0.6 s a
        // cell opened at time 10.0 is followed up after 10.6.
        if (is_open && hokora_open_counter <= hokora_open_max + 1 && hokora_open_starttime + hokora_open_durationtime < Time.time)
        {
            if (!isFinish)
            {
                if (!is_skip_demo)
                {
                    // Normal mode plays the effect and then lets the next OnNext press through.
                    MonoSingleton<HomeManager>.Instance.gachaFriendPlay();

                    //ガチャ演出再生    
                    is_open = false;

                    //次のスタートタイミング
                    hokora_open_starttime = Time.time;
                }
                else
                {
                    // Skip mode opens one more cell per interval until the last one.
                    if (hokora_open_counter <= hokora_open_max)
                    {
                        openHokora(hokora_open_counter);

                        hokora_open_counter++;
                        hokora_open_starttime = Time.time;
                    }
                }
            }
            // Finished once the counter has passed the last index: results 0, 1 and 2 give a max
            // of 2, and isFinish is set when the counter reaches 3. In skip mode this happens in
            // the same frame as the last opening.
            if (hokora_open_counter > 0 && hokora_open_counter == hokora_open_max + 1)
            {
                isFinish = true;
            }
        }
    }

    //=============================================================
    //ローカル
    //=============================================================
    //ガチャリザルトの開くアニメーションの開始
    public void StartOpenHokora(int bonus_level)
    {
        // At least one result has to be built first.
        if (hokora_open_max > -1)
        {
            isFinish = false;
            is_open = false;
            is_skip_demo = false;
            hokora_open_starttime = Time.time;

            this.gameObject.SetActive(true);

            //ボーナスレベル表示
            labelBonusLevel.text = "Lv." + bonus_level;

            buttonSkip.SetActive(true);
        }
    }

    //リザルトのパーツ作成
    //--make_no リザルトのカウント(0、、、)
    //--mf 妖怪の情報
    public void MakeResultHokora(int make_no, string uname, int type_gacha, MonsterFang mf, bool is_first)
    {
        // Cells are laid out 4 across and 2 down, so make_no 8 and above reuse the positions of 0
        // to 7.
        int count = make_no % 8;

        //位置決め
        Vector3 create_position = new Vector3(count % 4 * 155 + 145, count / 4 * -220 + 130, 0);

        GameObject create_hokora = (GameObject)Instantiate(spriteHokoraPrefab, create_position, Quaternion.identity);
        // The Instantiate position is in world space, so after parenting to the scroll view the
        // same coordinates are set again as a local position. For example, make_no 5 lands at x =
        // 1*155+145 = 300 and y = 1*-220+130 = -90.
        create_hokora.transform.parent = scrollView.transform;
        create_hokora.transform.localPosition = create_position;
        // Scale is copied from the prefab because reparenting changes the local scale relative to
        // the new parent.
        create_hokora.transform.localScale = spriteHokoraPrefab.transform.localScale;
        create_hokora.SetActive(true);

        objHokoras.Add(create_hokora);

        // The last call sets how many cells get opened, so results must be made in ascending
        // make_no from 0.
        hokora_open_max = make_no;

        //パーツの参照
        GameObject objButton = create_hokora.transform.FindChild("Sprite(Hokora)").gameObject;
        GameObject objFangResult = create_hokora.transform.FindChild("Sprite(FangResult)").gameObject;
        GameObject objLight = create_hokora.transform.FindChild("Sprite(Light)").gameObject;

        // 名前
        var label = create_hokora.transform.FindChild("Sprite(NameBase)/Label").gameObject;
        var labelText = label.GetComponent<UILabel>();
        labelText.text = uname;

        // A negative type marks a premium result with no grade badge. Any other value shows the
        // bonus icon and a grade sprite, which keeps the prefab's sprite when the value matches no
        // grade.
        if (type_gacha < 0)
        {
            objButton.GetComponent<UISprite>().spriteName = "icon_premium";
            objButton.transform.FindChild("Sprite(Grade)").gameObject.SetActive(false);
        }
        else
        {
            objButton.GetComponent<UISprite>().spriteName = "icon_bonus";
            UISprite gradeSprite = objButton.transform.FindChild("Sprite(Grade)").gameObject.GetComponent<UISprite>();
            switch (type_gacha)
            {
                case (int)GachaResultType.S:
                    gradeSprite.spriteName = "tomo_icon_gacha_rank_s";
                    break;
                case (int)GachaResultType.A:
                    gradeSprite.spriteName = "tomo_icon_gacha_rank_a";
                    break;
                case (int)GachaResultType.B:
                    gradeSprite.spriteName = "tomo_icon_gacha_rank_b";
                    break;
                case (int)GachaResultType.C:
                    gradeSprite.spriteName = "tomo_icon_gacha_rank_c";
                    break;
                default:
                    break;
            }
            gradeSprite.gameObject.SetActive(true);
        }

        objButton.transform.FindChild("Sprite(New)").gameObject.SetActive((is_first) ? true : false);

        // 妖怪アイコン アトラスを強制的に切り替えて Load Atlas 点灯対策
        string iconSpriteName = "fang_icon_" + mf.CardId;
        var iconAtlas = FangIconManager.Instance.GetAtlas(iconSpriteName);
        // With no atlas found, the prefab's icon is left as it is.
        if (iconAtlas != null)
        {
            objFangResult.GetComponent<UISprite>().atlas = iconAtlas;
            objFangResult.GetComponent<UISprite>().spriteName = iconSpriteName;
        }

        objFangResult.transform.FindChild("Sprite(Back)").gameObject.GetComponent<UISprite>().spriteName = FangIconManager.Instance.GetFangBackSpriteName(mf.Property, mf.Rarity);

        // The badge shows the sum of the three bonuses, e.g. 2 + 1 + 0 gives "+3"; with a sum of 0
        // it stays hidden.
        if (mf.PlusHp + mf.PlusAttack + mf.PlusDefense > 0)
        {
            GameObject objPlus = objFangResult.transform.FindChild("Sprite(PlusBase)/Label(Plus)").gameObject;

            objPlus.GetComponent<UILabel>().text = "+" + (mf.PlusHp + mf.PlusAttack + mf.PlusDefense);
            objPlus.transform.parent.gameObject.SetActive(true);
        }

        //アニメーション設定
        TweenAlpha tAlphaFangResult = objFangResult.GetComponent<TweenAlpha>();
        TweenAlpha tAlphaButton = objButton.GetComponent<TweenAlpha>();
        TweenScale tScaleLight = objLight.GetComponent<TweenScale>();

        // On opening, the light scales at once and the shrine and fang icon fade 0.5 s later.
        tAlphaFangResult.delay = 0.5f;
        tAlphaButton.delay = 0.5f;
        tScaleLight.delay = 0;

        // Resetting puts each tween at its start, so the cell waits closed until openHokora plays
        // it.
        tAlphaFangResult.ResetToBeginning();
        tAlphaButton.ResetToBeginning();
        tScaleLight.ResetToBeginning();
    }

    //ほこら開放
    void openHokora(int no)
    {
        // no must be a valid index into objHokoras, that is below the number of cells made since
        // the last reset.
        GameObject objHokora = objHokoras[no];
        GameObject objFangResult = objHokora.transform.FindChild("Sprite(FangResult)").gameObject;
        GameObject objButton = objHokora.transform.FindChild("Sprite(Hokora)").gameObject;
        GameObject objLight = objHokora.transform.FindChild("Sprite(Light)").gameObject;

        TweenAlpha tAlphaFangResult = objFangResult.GetComponent<TweenAlpha>();
        TweenAlpha tAlphaButton = objButton.GetComponent<TweenAlpha>();
        TweenScale tScaleLight = objLight.GetComponent<TweenScale>();

        tAlphaFangResult.PlayForward();
        tAlphaButton.PlayForward();
        tScaleLight.PlayForward();

        SoundManager.PlaySE("appearDungeon");
    }

    // 次へボタンを押した際に呼ばれる関数
    public void OnNext()
    {
        // もし全ガチャリザルトオープンしている状態ならば、
        if (isFinish)
        {
            //汎用ホーム
            // ガチャの初期化
            foreach (GameObject obj in objHokoras)
            {
                Destroy(obj);
            }
            objHokoras.Clear();
            // Counters and flags are reset so a new set of results can be built.
            hokora_open_counter = 0;
            hokora_open_max = 0;
            is_open = false;
            is_skip_demo = false;
            

            this.gameObject.SetActive(false);

            //常態登録解除を促す強さ表示
            HomeManager.instance.UpdateUserAllForce();

            SoundManager.PlayBGM("bgm_home");

            // Hands control back to the friend room screen.
            HomeManager.instance.now_friend_gacha_play = false;
            HomeManager.instance.friendRoom.SetActive(true);
            HomeManager.instance.friendRoom.GetComponent<FriendGachaRoomManager>().EndGacha();
         
        }
        else if (!is_open && hokora_open_counter <= hokora_open_max) // ガチャリザルトが終了したならばパーツを次のパーツにする。
        {
            // is_open blocks further presses until Update clears it after the interval.
            is_open = true;

            //開くタイミング
            openHokora(hokora_open_counter);

            hokora_open_counter++;

            //次のスタートタイミング
            hokora_open_starttime = Time.time;

            if (hokora_open_counter == hokora_open_max + 1)
            {
                // Nothing is left to skip once the last cell is open.
                buttonSkip.SetActive(false);
            }
        }
    }

    // 「演出をスキップ」ボタンを押した時に呼ばれる処理
    public void AllSkip()
    {
        // The first press switches to skip mode and opens the current cell, and Update opens the
        // rest. With nothing left, or when already skipping, the press acts like OnNext, which
        // leaves the screen only once isFinish is set.
        if (!is_skip_demo)
        {
            if (hokora_open_counter <= hokora_open_max)
            {
                is_open = true;
                is_skip_demo = true;

                //開くタイミング
                openHokora(hokora_open_counter);

                hokora_open_counter++;

                //次のスタートタイミング
                hokora_open_starttime = Time.time;
            }
            else
            {
                OnNext();
            }
        }
        else
        {
            OnNext();
        }
        // The skip button is hidden after any press.
        buttonSkip.SetActive(false);
    }
}
