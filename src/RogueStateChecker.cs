/*
 * Records whether LoadSaveManager on the same GameObject reports saved data, and sets isReady once
 * that first check in Start has finished.
 */
using UnityEngine;
using RogueLib;

public class RogueStateChecker : MonoBehaviour {
    [HideInInspector] public bool checkedFlag = false;
    public bool isReady = false;
    
	void Start () {
        check();

        isReady = true;
    }

    private void check()
    {
        // ファイルが存在するかチェックする
        checkedFlag = GetComponent<LoadSaveManager>().Check();
    }

    public void Delete()
    {
        // ファイルを削除
        GetComponent<LoadSaveManager>().Delete();

        // 再チェック
        checkedFlag = GetComponent<LoadSaveManager>().Check();
    }
}
