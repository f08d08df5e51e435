/*
 * A tutorial step that shows a series of fairy-dialog messages. Leading marker characters on a
 * message make the step raise tutorialEvent, hide the dialog image, or load and show a sprite when
 * that message becomes current. The step waits under the barrier before and after the dialog and
 * then finishes, or finishes at once when waitDialog is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


using UniRx;

[AddComponentMenu("Tutorial/TutorialFairyDialog")]
public class TutorialFairyDialog : TutorialBehavior
{
    public string[] messages;
    public float beforeWaitTime = 0.0f;
    public float afterWaitTime = 0.0f;

    public bool waitDialog = true;

    public bool isSkipMode = true;

    IEnumerator Start()
    {
        StartTutorial();
        List<int> eventList = new List<int>();
        List<int> hideImageList = new List<int>();
        Dictionary<int, string> showImageList = new Dictionary<int, string>();

        TutorialController.fairyDialog.IsTutorial = true;
        TutorialController.fairyDialog.IsOpenTutorial = false;
        TutorialController.fairyDialog.ClearMessage();
        if (TutorialController.dialogImage != null)
        {
            TutorialController.dialogImage.SetActive(false);
        }

        int index = 0;
        foreach (string message in messages)
        {
            string mes = message;
            // Markers are checked in a fixed order, '!' then '#' then '{path}' then '@', so they
            // combine only in that order, as in "!#{img}@KEY".
            if (mes[0] == '!')
            {
                mes = mes.Substring(1);
                eventList.Add(index);
            }
            if (mes[0] == '#')
            {
                mes = mes.Substring(1);
                hideImageList.Add(index);
            }
            if (mes[0] == '{')
            {
                // The text between the braces is the sprite path; for "{img/a}Hello", path is
                // "img/a" and the message becomes "Hello".
                string path = mes.Substring(1, mes.IndexOf("}") - 1);
                mes = mes.Substring(mes.IndexOf("}") + 1);
                showImageList.Add(index, path);
            }
            if (mes[0] == '@')
            {
                // '@' means the rest is a string-table key, and the looked-up text is shown.
                mes = StringManager.GetString(mes.Substring(1));
            }
            TutorialController.fairyDialog.AddMessage(mes);
            index++;

        }

        //メッセージ終了を待たない
        if (waitDialog == false)
        {
            // With waitDialog false the step finishes here; the dialog still plays, but the
            // message-watching loop below does not run.
            FinishTutorial(true);
        }

        //開始前に待機
        TutorialController.PushScreenBarrierActive(true);
        // The barrier is up during the wait, so input is blocked before the dialog opens.
        yield return new WaitForSeconds(beforeWaitTime);
        TutorialController.PopScreenBarrierActive();

        //ダイアログ開始.
        TutorialController.fairyDialog.Play(true, isSkipMode, true, isSkipMode, false, true);

        int nowIndex = -1;
        //メッセージ終了を待つ.
        while (waitDialog == true)
        {
            // The dialog deactivating itself is what ends the loop.
            if (TutorialController.fairyDialog.gameObject.activeSelf == false)
            {
                break;
            }
            // Markers are applied by the index of the current message, which matches the order
            // messages were added.
            if (TutorialController.fairyDialog.NowStringNo >= nowIndex)
            {
                TutorialController.tutorialEvent = false;
                nowIndex = TutorialController.fairyDialog.NowStringNo;
                if (eventList.Contains(nowIndex))
                {
                    TutorialController.tutorialEvent = true;
                }
                if (hideImageList.Contains(nowIndex) && TutorialController.dialogImage != null)
                {
                    TutorialController.dialogImage.SetActive(false);
                }
                if (showImageList.ContainsKey(nowIndex) && TutorialController.dialogImage != null)
                {
                    bool finished = false;
                    int idx = nowIndex;
                    // idx is copied so the callback uses this message's path; the coroutine then
                    // waits until the sprite is applied before checking further messages.
                    ResourceCache.Create<Sprite>(showImageList[idx]).Subscribe((sp) =>
                    {
                        UI2DSprite sprite = TutorialController.dialogImage.GetComponent<UI2DSprite>();
                        if (sprite != null)
                        {
                            sprite.sprite2D = sp;
                            TutorialController.dialogImage.SetActive(true);
                        }
                        finished = true;
                    });
                    while (finished == false)
                    {
                        yield return 0;
                    }
                }
            }
            yield return 0;

        }
        // The image is hidden after the dialog, whatever the last message showed.
        if (TutorialController.dialogImage != null)
        {
            TutorialController.dialogImage.SetActive(false);
        }
        //終了後に待機
        TutorialController.PushScreenBarrierActive(true);
        yield return new WaitForSeconds(afterWaitTime);
        TutorialController.PopScreenBarrierActive();

        if (waitDialog == true)
        {
            FinishTutorial(true);
        }
    }
}
