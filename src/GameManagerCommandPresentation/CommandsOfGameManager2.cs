/*
 * Data-driven commands. ShowEffect reads a ShowEffectParam from Data.obj and runs only the parts
 * that are set. CallbackCommand runs a supplied function when it executes and waits for the delay
 * the function returns.
 */
using UnityEngine;
using RogueLib;
using PellevoLib.CS;

/// <summary>
/// Every field is optional: ShowEffect skips a null effect, sound or message and a Delay of zero or
/// less.
/// </summary>
internal class ShowEffectParam {
	public string EffectName;
	public string SoundName;
	public float Delay;
	public string Message;
}

namespace GameManagerCommandPresentation
{
	//MessageCode="P152",	//汎用エフェクト
	[MessageCode("P152")]
	public class ShowEffect : Command {
		public override void Execute(GameManager gm) {
			ShowEffectParam param = Data.obj as ShowEffectParam;
			if(param.EffectName != null){
				MonoSingleton<GameEffectCreator>.instance.CreateEffectOnMapRoot(param.EffectName,Data.fromPosition.x,Data.fromPosition.y,Vector3.one);
			}
			//サウンド発動
			if(param.SoundName != null){
				SoundManager.PlaySE(param.SoundName);
			}
			//メッセージ
			if(param.Message != null){
				gm.AddMessage(param.Message);
			}
			//待機
			if(param.Delay > 0){
				gm.MessageWait(param.Delay);
			}
		}
	}
	
	//MessageCode="P160",　	// コールバック
	[MessageCode("P160")]
	public class CallbackCommand : Command {
		public override void Execute(GameManager gm) {
			var f = Data.obj as System.Func<float>;
			if(f != null){
				// コールバックにしたエフェクトは、潰れる可能性が低いかちゃんと再生されるか、はたまた潰れてはいけないかのどれか
				// ただし、ある程度バッファを空ける
				float delay = f();
				if(delay > 0){
					gm.MessageWait(delay);
				}
			}
		}
	}
}
