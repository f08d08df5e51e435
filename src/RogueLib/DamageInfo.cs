/*
 * Carries one hit's damage. BaseNum is the value before the multiplier and Amplifier is the
 * element multiplier, plus flags and an extra string. Num gives the integer damage by rounding
 * their product. A default-constructed instance has Amplifier 0, so its Num is 0.
 */
using System;
using UnityEngine;

namespace RogueLib {
	public struct DamageInfo {
		public float BaseNum;
		public float Amplifier;
		public ELEMENT.TYPE Element;
		public bool IsAmplifiedByElement;
		public bool IsAmplifiedByAttribute;
		public bool InstantDeathFlag;
		public String exParam;

		public DamageInfo(float BaseNum, float Amplifier = 1.0f, ELEMENT.TYPE Element = ELEMENT.TYPE.NONE, bool InstantDeathFlag = true, bool IsAmplifiedByElement = false, bool IsAmplifiedByAttribute = false, String exParam = ""){
			this.BaseNum                = BaseNum;
			this.Amplifier              = Amplifier;
			this.Element                = Element;
			this.InstantDeathFlag       = InstantDeathFlag;
			this.IsAmplifiedByElement   = IsAmplifiedByElement;
			this.IsAmplifiedByAttribute = IsAmplifiedByAttribute;
			this.exParam                = exParam;
		}

		public int Num {
			get {
				// For example, BaseNum 40 with Amplifier 1.5 gives 60.
				return Mathf.RoundToInt(this.BaseNum * this.Amplifier);
			}
		}

	}
}
