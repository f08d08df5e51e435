/*
 * Holds the game's tuning numbers: fixed constants for stats, bag size, turn and room values,
 * enemy spawning, wake-up values, recovery and damage rates, plus five damage-curve values read
 * from configuration at access time. Which configuration keys the damage values use depends on the
 * scene that is loaded at the moment of the read.
 */
using UnityEngine;

namespace RogueLib
{
    public class CONST
    {
        public const int HIT_POINT = 20;
        public const int ATTACK_BASE = 0;
        public const int DEFENSE_BASE = 0;

        public const int BAG_SIZE = 8;

        public const string PLAYER_DEFAULT_NAME = "ドラン";

        public const int CRITICAL_HIT_RATE = 5;

        public const int PLUS_TURN_SMALL = 10;
        public const int PLUS_TURN_MEDIUM = 20;
        public const int ROOM_MEDIUM = 40;

        public const int ENEMY_SPAWN_SLEEP = 60;
        public const int MAX_ENEMY_FLOOR = 128;
        public const int MAX_ENEMY_FLOOR_SPAWN = 64;

        public const int WAKEUP_NEIGHBOR = 50;
        public const int WAKEUP_ROOM_IN = 60;
        public const int WAKEUP_ROOM_OUT = 50;

        public const float RECOVERY_HP_RATE = 100.0f;

        public const float DAMAGE_ARROW_RATE = 60.0f;

        public const float MAX_DAMAGE_VALUE = 9999.0f;

        /// <summary>
        /// Each damage getter reads configuration again on every access and caches nothing. When
        /// the loaded scene is named "03_Game" it reads the "Game." key, in any other scene it
        /// reads the "Pvp." key, and the literal is the fallback when the key is absent.
        /// </summary>
        public static float DAMAGE_GRADIENT_1
        {
            get
            {
                return Application.loadedLevelName == "03_Game" ?
                    Configure.GetFloat("Game.DamageGradient1", 0.33f) :
                    Configure.GetFloat("Pvp.DamageGradient1", 0.33f);
            }
        }

        public static float DAMAGE_GRADIENT_2
        {
            get
            {
                return Application.loadedLevelName == "03_Game" ?
                    Configure.GetFloat("Game.DamageGradient2", 1.0f) :
                    Configure.GetFloat("Pvp.DamageGradient2", 1.0f);
            }
        }

        public static float DAMAGE_GRADIENT_3
        {
            get
            {
                return Application.loadedLevelName == "03_Game" ?
                    Configure.GetFloat("Game.DamageGradient3", 0.33f) :
                    Configure.GetFloat("Pvp.DamageGradient3", 0.33f);
            }
        }

        /// <summary>
        /// The DAMAGE_TH pair has defaults 0.6 and 1.3, the same ordering that their 1_2 and 2_3
        /// suffixes follow.
        /// </summary>
        public static float DAMAGE_TH_1_2
        {
            get
            {
                return Application.loadedLevelName == "03_Game" ?
                    Configure.GetFloat("Game.DamageTh1_2", 0.6f) :
                    Configure.GetFloat("Pvp.DamageTh1_2", 0.6f);
            }
        }

        public static float DAMAGE_TH_2_3
        {
            get
            {
                return Application.loadedLevelName == "03_Game" ?
                    Configure.GetFloat("Game.DamageTh2_3", 1.3f) :
                    Configure.GetFloat("Pvp.DamageTh2_3", 1.3f);
            }
        }
    }
}
