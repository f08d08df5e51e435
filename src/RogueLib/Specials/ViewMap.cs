/*
 * Reveals the map and traps to the player for a continuous duration and then displays every enemy.
 * Targets that are not the player are ignored.
 */
using System;
using PellevoLib.CS;

namespace RogueLib.Specials
{
    // "view_map"

    [SpecialID("view_map")]
    class ViewMap : Special
    {
        public ViewMap()
        {
        }

        public override void EffectToCharacter(CharacterData target)
        {
            // プレイヤーが対象の場合
            if (target.Type == CharacterType.Player)
            {
                PlayerClass playerClass = target as PlayerClass;

                // マップ描画モード設定(地形マップマップ描画可能になる)
                MapManager.Instance.SetDrawMapMode("VIEWMAPANDTRAP");

                // 使用中カウントの増減(ターン毎に1減って０になるまで効果がある)
                playerClass.mapEyeRateCount = Calculation.ContinuousState;

                // マップ情報を更新
                MapManager.Instance.UpdatePlayer();

                // 通信情報通知
                COMMAND.Helper.Add("P87");

                // 演出
                COMMAND.Helper.Do(() => { MonoSingleton<GameManager>.instance.ShowAllEnemys(); return 0f; });
            }
        }
    }
}
