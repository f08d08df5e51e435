/*
 * Exposes two fixed sound effects as parameterless public methods, so anything that can only call
 * a method by name can trigger them.
 */
using UnityEngine;

using PellevoLib.CS;

public class GachaAnimeSoundManager : MonoBehaviour
{
    public void PlayThunderNormalSE()
    {
        SoundManager.PlaySE("lot_thunder");
    }

    public void PlayThunderChangeSE()
    {
        SoundManager.PlaySE("lot_change");
    }
}
