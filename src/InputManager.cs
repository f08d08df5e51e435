/*
 * Turns on-screen button state from the UI controller into a per-frame bit mask and answers press
 * queries against it. Each OnUpdate call saves last frame's raw mask in keyBuffer[2], rebuilds
 * keyBuffer[1] from the buttons and clears filtered bits. A queued emulated value may then
 * override the result. Unless input is inactive or waiting for release, the mask is published to
 * keyBuffer[0], with attack, shot and inventory kept only on the frame they were first pressed.
 * GetBuffer and all the isPush and isDirection queries read only keyBuffer[0], so they reflect the
 * latest OnUpdate call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputManager : MonoBehaviour {
	/// <summary>
	/// Seconds that isPushSkip stays false after SetSkipWait; OnUpdate counts it down by
	/// Time.deltaTime.
	/// </summary>
	const float skipWaitTime = 0.2f;

	/// <summary>
	/// Each member's ordinal is the bit position SetFilter shifts by, matching the masks OnUpdate
	/// and the queries use: MOVE_UP 0 gives 0x01, ACTION_SKIP 5 gives 0x20, PUSH_INVENTORY 8 gives
	/// 0x100 and HOLD_DIRECTION 11 gives 0x800.
	/// </summary>
	public enum KEYTYPE{
		MOVE_UP,
		MOVE_DOWN,
		MOVE_LEFT,
		MOVE_RIGHT,
		ACTION_ATTACK,
		ACTION_SKIP,
		ACTION_SHOT,
		ACTION_UNDERFOOT,
		PUSH_INVENTORY,
		PUSH_STATUS,
		HOLD_DASH,
		HOLD_DIRECTION,
	}



	/// <summary>
	/// Set in Awake only while still null, so the first InputManager to wake stays the instance,
	/// and Instance returns null before any Awake has run.
	/// </summary>
	static InputManager instance;

	public static InputManager Instance
	{
		get
		{
			return instance;
		}
	}


    public UIController _uiController;


	/// <summary>
	/// Index 0 is the mask the queries read, index 1 the raw mask built this frame, and index 2 the
	/// raw mask from the previous call, used for first-press detection.
	/// </summary>
	private int[] keyBuffer = new int[3];

    private bool isActiveFlag = true;

    /// <summary>
    /// Masks that replace real input; OnUpdate only peeks at the head, so the same value repeats
    /// every frame until NextEmurate dequeues it.
    /// </summary>
    private Queue<int> keyEmurate = new Queue<int>();



	private bool isClearWait = false;

	/// <summary>
	/// Bits set here are cleared from the real button mask each frame; emulated values are applied
	/// after the filter and so are not masked.
	/// </summary>
	private int filter = 0;

    private float skip_wait = 0.0f;




	void Awake ()
	{
		if (instance == null)
			instance = this;
	}


    public void SetActive(bool isActive) {
        isActiveFlag = isActive;
    }
    
    public void WaitClearLock() {
        isClearWait = true;
    }


    public int GetBuffer()
    {
        return keyBuffer[0];
    }

    /// <summary>
    /// Adds the key's bit, so repeated calls accumulate until ResetFilter; filtering MOVE_UP and
    /// then ACTION_ATTACK gives 0x01 | 0x10 = 0x11.
    /// </summary>
    public void SetFilter(KEYTYPE keyType)
    {
        filter |= (1 << (int)keyType);
    }
    public void ResetFilter()
    {
        filter = 0;
    }

    public void ClearEmurate()
    {
        keyEmurate.Clear();
    }
    public void AddEmurate(int key)
    {
        keyEmurate.Enqueue(key);
    }
    public void NextEmurate()
    {
        if (keyEmurate.Count > 0)
        {
            keyEmurate.Dequeue();
        }
    }
    public bool IsEmurateing()
    {
        return (keyEmurate.Count > 0);
    }



	/// <summary>
	/// Unity does not call a method with this name on its own, so the owner must call it once per
	/// frame for first-press detection and the skip countdown to track frames.
	/// </summary>
	public void OnUpdate ()
	{
		//前回のキー情報を更新
		keyBuffer [2] = keyBuffer [1];

		//クリア
		keyBuffer [0] = 0;
		// With keyBuffer[0] already zeroed, either early return below leaves the queries seeing no
		// key this frame.
		keyBuffer [1] = 0;


        if (_uiController != null)
		{
			//上下左右
			if( _uiController.IsDirectionButtonPress(0) ){ keyBuffer[1] |=  0x01; }
			// Direction indices go round the compass: 0 sets the bit isDirectionNORTH reads, 2
			// east, 4 south and 6 west.
			if( _uiController.IsDirectionButtonPress(4) ){ keyBuffer[1] |=  0x02; }
			if( _uiController.IsDirectionButtonPress(6) ){ keyBuffer[1] |=  0x04; }
			if( _uiController.IsDirectionButtonPress(2) ){ keyBuffer[1] |=  0x08; }

			//斜め入力
			if( _uiController.IsDirectionButtonPress(7) ){ keyBuffer[1] |=  0x05; }
			// Odd indices are diagonals that set two bits at once; index 7 ORs 0x05 (north plus
			// west) and index 1 ORs 0x09 (north plus east).
			if( _uiController.IsDirectionButtonPress(5) ){ keyBuffer[1] |=  0x06; }
			if( _uiController.IsDirectionButtonPress(3) ){ keyBuffer[1] |=  0x0A; }
			if( _uiController.IsDirectionButtonPress(1) ){ keyBuffer[1] |=  0x09; }


			//攻撃・スキップ
			if( _uiController.IsAttackButtonPress() ){ keyBuffer[1] |=  0x10; }
			if( _uiController.IsSkipButtonPress() ){ keyBuffer[1] |=  0x20; }

			//アイテム
			if( _uiController.IsItemButtonPress() )
			{
				keyBuffer[1] |=  0x100;
			}

			//射撃
			if( _uiController.IsArrowButtonPress() )
			{
				keyBuffer[1] |=  0x40;
            }

            //方向切り替え
            if (_uiController.IsChangeDirectionButtonPress(0)) { keyBuffer[1] |= 0x800 + 0x01;  }
            // Direction-change presses set the HOLD_DIRECTION bit 0x800 together with the same
            // direction bits, so isPushDirection and the matching isDirection queries are both
            // true.
            if (_uiController.IsChangeDirectionButtonPress(4)) { keyBuffer[1] |= 0x800 + 0x02;  }
            if (_uiController.IsChangeDirectionButtonPress(6)) { keyBuffer[1] |= 0x800 + 0x04;  }
            if (_uiController.IsChangeDirectionButtonPress(2)) { keyBuffer[1] |= 0x800 + 0x08;}

            //斜め入力
            if (_uiController.IsChangeDirectionButtonPress(7)) { keyBuffer[1] |= 0x800 + 0x05;  }
            if (_uiController.IsChangeDirectionButtonPress(5)) { keyBuffer[1] |= 0x800 + 0x06;  }
            if (_uiController.IsChangeDirectionButtonPress(3)) { keyBuffer[1] |= 0x800 + 0x0A;  }
            if (_uiController.IsChangeDirectionButtonPress(1)) { keyBuffer[1] |= 0x800 + 0x09;}

		}



		//フィルター適用
		keyBuffer [1] = keyBuffer [1] & ~filter;



        //エミュレーション
        if (keyEmurate.Count > 0)
        {
            // The emulated head replaces the whole mask, including real directions and attack, but
            // a real skip press is kept by OR-ing 0x20 back in.
            if ((keyBuffer[1] & 0x20) != 0)
            {
                keyBuffer[1] = keyEmurate.Peek() | 0x20;
            }
            else
            {
                keyBuffer[1] = keyEmurate.Peek();
            }
        }


        //空白待ち
        if (isClearWait)
        {
            if (isPushAny())
            {
                return;
            }
            else
            {
                isClearWait = false;
            }
        }


        if (isActiveFlag == false)
        {
            return;
        }

        //反映
		keyBuffer [0] = keyBuffer [1];
		// Bits held in both this and the previous raw mask; XOR on a bit known to be set clears
		// it.
		int unchange = keyBuffer [1] & keyBuffer [2];
		// Attack, inventory and shot only report on their first frame. Pressing attack gives 0x10
		// on that frame, and on the next frame unchange holds 0x10, so keyBuffer[0] loses it; a
		// repeated emulated value behaves the same way. Movement, skip and the other bits stay set
		// while held.
		if ((unchange & 0x10) != 0)
		{
			keyBuffer[0] = keyBuffer [0] ^ 0x10;
		}
		if ((unchange & 0x100) != 0)
		{
			keyBuffer[0] = keyBuffer [0] ^ 0x100;
		}
		if ((unchange & 0x40) != 0)
		{
			keyBuffer[0] = keyBuffer [0] ^ 0x40;
		}

        //拾った時の強制キャンセル用
        if (skip_wait > 0.0f)
        {
            // The countdown only runs on calls that get past both early returns, and it clamps at
            // zero.
            skip_wait -= Time.deltaTime;
            if (skip_wait < 0.0f)
            {
                skip_wait = 0.0f;
            }
        }
	}


    public bool isPushAny()
    {
        // Masks out the dash and direction-hold bits, so holding either of those alone does not
        // count as a press.
        int buffer = ~(0x0800 + 0x0400);
        if ((keyBuffer[0] & buffer) != 0)
        {
            return true;
        }
        return false;
    }
    public bool isPushMove()
    {
        int buffer = ~(0x0F);
        if ((keyBuffer[0] & buffer) != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tests a single bit, so this is also true for north-east and north-west input; check the
    /// diagonal queries first when the two cases must be told apart.
    /// </summary>
    public bool isDirectionNORTH()
    {
        if ((keyBuffer[0] & 0x01) != 0) { return true; }
        return false;
    }
    public bool isDirectionSOUTH()
    {
        if ((keyBuffer[0] & 0x02) != 0) { return true; }
        return false;
    }
    public bool isDirectionWEST()
    {
        if ((keyBuffer[0] & 0x04) != 0) { return true; }
        return false;
    }
    public bool isDirectionEAST()
    {
        if ((keyBuffer[0] & 0x08) != 0) { return true; }
        return false;
    }
    /// <summary>
    /// Diagonal queries need both bits set; the 0x09 from direction index 1 makes this one true.
    /// </summary>
    public bool isDirectionNORTHEAST()
    {
        if (((keyBuffer[0] & 0x01) != 0) && ((keyBuffer[0] & 0x08) != 0)) { return true; }
        return false;
    }
    public bool isDirectionNORTHWEST()
    {
        if (((keyBuffer[0] & 0x01) != 0) && ((keyBuffer[0] & 0x04) != 0)) { return true; }
        return false;
    }
    public bool isDirectionSOUTHEAST()
    {
        if (((keyBuffer[0] & 0x02) != 0) && ((keyBuffer[0] & 0x08) != 0)) { return true; }
        return false;
    }
    public bool isDirectionSOUTHWEST()
    {
        if (((keyBuffer[0] & 0x02) != 0) && ((keyBuffer[0] & 0x04) != 0)) { return true; }
        return false;
    }


    public bool isPushAttack()      { if ((keyBuffer[0] & 0x0010) != 0) { return true; } return false; }
    public bool isPushSkip()        {
        // Returns false for skipWaitTime seconds after SetSkipWait, even while skip is pressed.
        if (skip_wait > 0.0f)
        {
            return false;
        }
        if ((keyBuffer[0] & 0x0020) != 0) { return true; } return false; }
	public bool isPushShot()		{ if ((keyBuffer[0] & 0x0040) != 0) { return true; } return false; }
    public bool isPushUpPickup()    { return false; }
    /// <summary>
    /// Bits 0x80, 0x200 and 0x400 are not set from the UI controller in OnUpdate; only an emulated
    /// value can carry them.
    /// </summary>
    public bool isPushUpUnderFoot() { if ((keyBuffer[0] & 0x0080) != 0) { return true; } return false; }
	public bool isPushInventory()	{ if ((keyBuffer[0] & 0x0100) != 0) { return true; } return false; }
    public bool isPushStatus()      { if ((keyBuffer[0] & 0x0200) != 0) { return true; } return false; }
	public bool isPushDash()		{ if ((keyBuffer[0] & 0x0400) != 0) { return true; } return false; }
    public bool isPushDirection()   { if ((keyBuffer[0] & 0x0800) != 0) { return true; } return false; }
    /// <summary>
    /// True for attack or skip; unlike isPushSkip, it does not consult skip_wait.
    /// </summary>
    public bool isPushTurnPass()    { if ((keyBuffer[0] & 0x0030) != 0) { return true; } return false; }



    public void SetSkipWait()
    {
        skip_wait = skipWaitTime;
    }
    
}
