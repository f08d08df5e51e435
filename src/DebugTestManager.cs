/*
 * Debug startup check that requests two GameObject resources through ResourceCache, one by plain
 * name and one with a '#'-separated sub-asset name, and logs each value the subscriptions emit.
 */
using UniRx;
using UnityEngine;

/// <summary>
/// DEBUGテストマネージャ
/// </summary>
public class DebugTestManager : MonoSingleton<DebugTestManager>
{
    /// <summary>
    /// スタート
    /// </summary>
    private void Start()
    {
        Debug.Log("start");

        ResourceCache.Create<GameObject>("TestAsset").Subscribe(obj =>
        {
            Debug.Log(obj);
        });

        ResourceCache.Create<GameObject>("TestAsset#TestSubAsset").Subscribe(obj =>
        {
            Debug.Log(obj);
        });
    }
}
