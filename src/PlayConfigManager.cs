/*
 * Keeps the in-game play settings (speed, fairy button, mirrored controls, auto-attack, and the
 * auto-play preset with its five custom flags) in PlayerPrefs and applies them to the running
 * game. Each OnChange handler is driven by an NGUI toggle. It reads UIToggle.current, writes its
 * key, then calls the matching Update method with initial false, which reads the key back and
 * applies it to fields, GameManager objects or GameManagerParam. Calling an Update method with
 * initial true also pushes the stored value onto the menu toggles under objMenu, so the menu is
 * set from storage rather than the reverse. Every handler except OnChangeAutoPlaySetting does
 * nothing unless the GameManager main loop is running.
 */
using RogueLib;
using System.Collections.Generic;
using PellevoLib.CS;
using PlayerPrefs = PellevoLib.CS.PlayerPrefs;
using UnityEngine;

public class PlayConfigManager : MonoSingleton<PlayConfigManager>
{
    private const string ppname_speed = "game_play_config_speed";
    private const string ppname_fairybutton = "game_play_config_fairybutton";
    private const string ppname_reverse = "game_play_config_reverse";
    private const string ppname_autoattack = "game_play_config_autoattack";
    private const string ppname_autoset = "game_play_config_autoset";
    /// <summary>
    /// Cached from storage by UpdateAutoPlaySetting. Each of the five game_autoplay_config_* fields
    /// is true when its stored int is above 0.
    /// </summary>
    public bool game_autoplay_config_autostair;
    public bool game_autoplay_config_demoskip;
    public bool game_autoplay_config_enemy;
    public bool game_autoplay_config_item;
    public bool game_autoplay_config_move;
    public bool game_play_config_autoattack;
    public bool game_play_config_fairybutton;
    /// <summary>
    /// When true, each OnChange handler plays the button_on sound before changing its setting.
    /// </summary>
    public bool IsPlaySound;
    public ActionButtonManager mgrActionButton;
    /// <summary>
    /// Root of the settings menu. The Update methods find toggles under it by fixed paths such as
    /// Container(1_Speed)/Button (1_ON), so renaming those objects breaks the lookups.
    /// </summary>
    public GameObject objMenu;
    /// <summary>
    /// Maps the three auto-play preset toggle names to the ints stored under
    /// game_play_config_autoset. It is built on first use and shared by all instances because it is
    /// static.
    /// </summary>
    private static Dictionary<string, int> autoSetButtonMap;

    public void OnChangeAutoAttackSetting()
    {
        // Changes are stored only while the main loop runs. Otherwise the toggle moves but storage
        // and game state stay unchanged.
        if (MonoSingleton<GameManager>.Instance.IsRunMainLoopFlag)
        {
            if (IsPlaySound)
            {
                SoundManager.PlaySE("button_on");
            }
            // Stores 1 for on and 0 for off.
            PlayerPrefs.SetInt("game_play_config_autoattack", (!UIToggle.current.value) ? 0 : 1);
            UpdateAutoAttackSetting(false);
        }
    }

    public void OnChangeAutoPlaySetSetting()
    {
        if (MonoSingleton<GameManager>.Instance.IsRunMainLoopFlag)
        {
            if (IsPlaySound)
            {
                SoundManager.PlaySE("button_on");
            }
            // Stays 0 unless a toggle that is turning on has a name in the map. Any other toggle
            // event stores preset 0.
            int value = 0;

            if (UIToggle.current.value)
            {
                string name = UIToggle.current.name;
                if (name != null)
                {
                    if (autoSetButtonMap == null)
                    {
                        autoSetButtonMap = new Dictionary<string, int>(3) {
                            { "Button (1_ON)", 0 },
                            { "Button (2_OFF)", 1 },
                            { "Button (3_Custom)", 2 }
                        };
                    }
                    int number;
                    if (autoSetButtonMap.TryGetValue(name, out number))
                    {
                        // These values match the indices in autoSetButtonMap and the cases in
                        // UpdateAutoPlaySetSetting.
                        const int on = 0, off = 1, custom = 2;
                        switch (number)
                        {
                            case on:
                                value = on;

                                // The ON preset enables move, enemy and item and disables
                                // autostair and demoskip. These are the same values
                                // UpdateAutoPlaySetting seeds when its marker key reads 0.
                                PlayerPrefs.SetInt("game_autoplay_config_move", 1);
                                PlayerPrefs.SetInt("game_autoplay_config_enemy", 1);
                                PlayerPrefs.SetInt("game_autoplay_config_item", 1);
                                PlayerPrefs.SetInt("game_autoplay_config_autostair", 0);
                                PlayerPrefs.SetInt("game_autoplay_config_demoskip", 0);
                                break;
                            case off:
                                value = off;

                                // The OFF preset sets all five flags to 0, autostair and demoskip
                                // included.
                                PlayerPrefs.SetInt("game_autoplay_config_move", 0);
                                PlayerPrefs.SetInt("game_autoplay_config_enemy", 0);
                                PlayerPrefs.SetInt("game_autoplay_config_item", 0);
                                PlayerPrefs.SetInt("game_autoplay_config_autostair", 0);
                                PlayerPrefs.SetInt("game_autoplay_config_demoskip", 0);
                                break;
                            case custom:
                                // Custom leaves the five flags as they are, so whatever values
                                // were last stored stay in force.
                                value = custom;
                                break;
                        }
                    }
                }
            }
            PlayerPrefs.SetInt("game_play_config_autoset", value);

            // With initial false this only reads the stored preset. The next call, with true,
            // rewrites the custom sub-toggles so they show the flags the preset just wrote.
            UpdateAutoPlaySetSetting(false);
            UpdateAutoPlaySetting(true);
        }
    }

    /// <summary>
    /// Unlike the other handlers, this one is not gated on the main loop flag.
    /// </summary>
    public void OnChangeAutoPlaySetting()
    {
        if (IsPlaySound)
        {
            SoundManager.PlaySE("button_on");
        }
        // The toggle's object name is used as the storage key. Each custom toggle must therefore
        // be named exactly like its game_autoplay_config_* key, the same names
        // UpdateAutoPlaySetting uses to find them.
        string name = UIToggle.current.name;
        if (UIToggle.current.value)
        {
            PlayerPrefs.SetInt(name, 1);
        }
        else
        {
            PlayerPrefs.SetInt(name, 0);
        }
        UpdateAutoPlaySetting(false);
    }

    public void OnChangeFairyButtonSetting()
    {
        if (MonoSingleton<GameManager>.Instance.IsRunMainLoopFlag)
        {
            if (IsPlaySound)
            {
                SoundManager.PlaySE("button_on");
            }
            PlayerPrefs.SetInt("game_play_config_fairybutton", (!UIToggle.current.value) ? 0 : 1);
            UpdateFairyButtonSetting(false);
        }
    }

    public void OnChangeReverseSetting()
    {
        if (MonoSingleton<GameManager>.Instance.IsRunMainLoopFlag)
        {
            if (IsPlaySound)
            {
                SoundManager.PlaySE("button_on");
            }
            PlayerPrefs.SetInt("game_play_config_reverse", (!UIToggle.current.value) ? 0 : 1);
            UpdateReverseSetting(false);
        }
    }

    public void OnChangeSpeedSetting()
    {
        if (MonoSingleton<GameManager>.Instance.IsRunMainLoopFlag)
        {
            if (IsPlaySound)
            {
                SoundManager.PlaySE("button_on");
            }
            // Speed is stored inverted. Toggle on stores 0, which UpdateSpeedSetting maps to
            // NORMAL; toggle off stores 1, which gives HISPEED.
            PlayerPrefs.SetInt("game_play_config_speed", (!UIToggle.current.value) ? 1 : 0);
            UpdateSpeedSetting(false);
        }
    }

    private void Start()
    {
    }

    public void UpdateAutoAttackSetting(bool initial = false)
    {
        // Any stored value above 0 counts as on.
        bool flag = PlayerPrefs.GetInt("game_play_config_autoattack") > 0;
        if (flag)
        {
            game_play_config_autoattack = true;
        }
        else
        {
            game_play_config_autoattack = false;
        }
        if (initial)
        {
            // Only the ON toggle of this container is set here.
            objMenu.transform.FindChild("Container(4_AutoAttack)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = flag;
        }
    }

    public void UpdateAutoPlaySetSetting(bool initial = false)
    {
        // Stored values mean 0 ON, 1 OFF and 2 Custom. Any other value leaves all three toggles
        // untouched.
        int autoSet = PlayerPrefs.GetInt("game_play_config_autoset");

        if (initial)
        {
            int value = autoSet;
            switch (value)
            {
                case 0:
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = true;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)").gameObject.GetComponent<UIToggle>().value = false;
                    break;
                case 1:
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = true;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)").gameObject.GetComponent<UIToggle>().value = false;
                    break;
                case 2:
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = false;
                    objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)").gameObject.GetComponent<UIToggle>().value = true;
                    break;
            }
        }
    }

    public void UpdateAutoPlaySetting(bool initial = false)
    {
        // The custom flag toggles sit under the Custom button's ON background. This lookup runs
        // even when initial is false, so the path must exist whenever this method is called.
        GameObject gameObject = objMenu.transform.FindChild("Container(5_AutoConfig)/Button (3_Custom)/Background(ON)/Container(6_AutoCustom)").gameObject;
        // A 0 marker makes the five flags take the ON preset values and sets the marker to 1.
        // Later calls then keep whatever flags the player has chosen.
        if (PlayerPrefs.GetInt("game_autoplay_config") == 0)
        {
            PlayerPrefs.SetInt("game_autoplay_config", 1);
            PlayerPrefs.SetInt("game_autoplay_config_move", 1);
            PlayerPrefs.SetInt("game_autoplay_config_enemy", 1);
            PlayerPrefs.SetInt("game_autoplay_config_item", 1);
            PlayerPrefs.SetInt("game_autoplay_config_autostair", 0);
            PlayerPrefs.SetInt("game_autoplay_config_demoskip", 0);
        }
        game_autoplay_config_move = PlayerPrefs.GetInt("game_autoplay_config_move") > 0;
        game_autoplay_config_enemy = PlayerPrefs.GetInt("game_autoplay_config_enemy") > 0;
        game_autoplay_config_item = PlayerPrefs.GetInt("game_autoplay_config_item") > 0;
        game_autoplay_config_autostair = PlayerPrefs.GetInt("game_autoplay_config_autostair") > 0;
        game_autoplay_config_demoskip = PlayerPrefs.GetInt("game_autoplay_config_demoskip") > 0;
        if (initial)
        {
            gameObject.transform.FindChild("game_autoplay_config_move").gameObject.GetComponent<UIToggle>().value = game_autoplay_config_move;
            gameObject.transform.FindChild("game_autoplay_config_enemy").gameObject.GetComponent<UIToggle>().value = game_autoplay_config_enemy;
            gameObject.transform.FindChild("game_autoplay_config_item").gameObject.GetComponent<UIToggle>().value = game_autoplay_config_item;
            gameObject.transform.FindChild("game_autoplay_config_autostair").gameObject.GetComponent<UIToggle>().value = game_autoplay_config_autostair;
            gameObject.transform.FindChild("game_autoplay_config_demoskip").gameObject.GetComponent<UIToggle>().value = game_autoplay_config_demoskip;
        }
    }

    public void UpdateFairyButtonSetting(bool initial = false)
    {
        GameManager instance = MonoSingleton<GameManager>.instance;
        bool flag = PlayerPrefs.GetInt("game_play_config_fairybutton") > 0;
        // During the tutorial the fairy guide button is always shown and mode 1 is used, whatever
        // the stored setting. The menu toggles below still show the stored value.
        if (TutorialController.isTutorial)
        {
            instance.buttonFairyGuide.SetActive(true);
            mgrActionButton.SetFairyButtonMode(1);
        }
        else
        {
            instance.buttonFairyGuide.SetActive(flag);
            // Mode 1 is used with the setting on, 0 with it off.
            mgrActionButton.SetFairyButtonMode((!flag) ? 0 : 1);
        }
        if (initial)
        {
            objMenu.transform.FindChild("Container(2_Fairy)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = flag;
            objMenu.transform.FindChild("Container(2_Fairy)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = !flag;
        }
    }

    public void UpdateReverseSetting(bool initial = false)
    {
        GameManager instance = MonoSingleton<GameManager>.instance;
        bool flag = PlayerPrefs.GetInt("game_play_config_reverse") > 0;
        // The tutorial always uses the unmirrored layout. Because flag is overwritten before the
        // initial block, the menu toggle also shows off.
        if (TutorialController.isTutorial)
        {
            flag = false;
        }
        if (flag)
        {
            // Scaling the parent by -1 on x mirrors the whole button layout. The foot button and
            // the three pop-up buttons get their own -1, so relative to the flipped parent their
            // graphics keep their facing while their positions are mirrored.
            instance.buttonFootOn.transform.parent.localScale = new Vector3(-1f, 1f, 1f);
            instance.buttonFootOn.transform.parent.FindChild("Container(ActionButtonPop)/Container(buttons)/SpriteButton(02_Skip)").localScale = new Vector3(-1f, 1f, 1f);
            instance.buttonFootOn.transform.parent.FindChild("Container(ActionButtonPop)/Container(buttons)/SpriteButton(03_Arrow)").localScale = new Vector3(-1f, 1f, 1f);
            instance.buttonFootOn.transform.parent.FindChild("Container(ActionButtonPop)/Container(buttons)/SpriteButton(04_Attack)").localScale = new Vector3(-1f, 1f, 1f);
            instance.buttonFootOn.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            // Restores every scale that the mirrored branch changes, so switching the setting back
            // leaves no flip behind.
            instance.buttonFootOn.transform.parent.localScale = Vector3.one;
            instance.buttonFootOn.transform.parent.FindChild("Container(ActionButtonPop)/Container(buttons)/SpriteButton(02_Skip)").localScale = Vector3.one;
            instance.buttonFootOn.transform.parent.FindChild("Container(ActionButtonPop)/Container(buttons)/SpriteButton(03_Arrow)").localScale = Vector3.one;
            instance.buttonFootOn.transform.parent.FindChild("Container(ActionButtonPop)/Container(buttons)/SpriteButton(04_Attack)").localScale = Vector3.one;
            instance.buttonFootOn.transform.localScale = Vector3.one;
        }
        if (initial)
        {
            objMenu.transform.FindChild("Container(3_Reverse)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = flag;
        }
    }

    public void UpdateSpeedSetting(bool initial = false)
    {
        GameManagerParam instance = Singleton<GameManagerParam>.Instance;
        // Example: a stored 0 gives flag true, NORMAL mode and the ON toggle selected. A stored 1
        // gives HISPEED with OFF selected.
        bool flag = PlayerPrefs.GetInt("game_play_config_speed") == 0;
        if (flag)
        {
            instance.SpeedMode = GameManagerParam.SPEED_MODE.NORMAL;
        }
        else
        {
            instance.SpeedMode = GameManagerParam.SPEED_MODE.HISPEED;
        }
        if (initial)
        {
            // Both toggles are set explicitly as opposites, so exactly one shows selected.
            objMenu.transform.FindChild("Container(1_Speed)/Button (1_ON)").gameObject.GetComponent<UIToggle>().value = flag;
            objMenu.transform.FindChild("Container(1_Speed)/Button (2_OFF)").gameObject.GetComponent<UIToggle>().value = !flag;
        }
    }

    private void Update()
    {
    }
}
