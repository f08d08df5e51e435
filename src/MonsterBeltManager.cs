/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using PellevoLib.CS;
using RogueLib;
using UniRx;

public class MonsterBeltManager : MonoBehaviour {
}
