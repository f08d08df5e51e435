/*
 * Drives the visuals of a gacha draw. SetMode picks the shrine sprites and the opening clip for a
 * draw mode. SetFang picks the fang icon tier from a rarity. SetLightBall spawns a delayed copy of
 * the light object under this transform and plays a sphere clip, using the same rarity pairs. The
 * three calls are independent and share only the sprites and objects assigned in the inspector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PellevoLib.CS;

public class GachaAnimeManager : MonoBehaviour
{
    public UISprite spriteGetFang;
    public UISprite spriteHokora;
    public GameObject objectLight;
    public Animation animeGacha;
    public GameObject objectLastOne;

    int gachaMode=0;


    public void SetMode(int mode)
    {
        gachaMode=mode;

        UIAtlas atlas = spriteHokora.atlas;
        // The overlay is looked up by name as a sibling of spriteHokora on every call, so a
        // missing HokoraPremium child throws here, even in modes 0 and 2, which never use it.
        UISprite spriteHokoraPremium=this.spriteHokora.transform.parent.FindChild("HokoraPremium").gameObject.GetComponent<UISprite>();

        switch(gachaMode)
        {
        case 0:
        case 2:
            spriteHokora.spriteName="hokora_normal";
            if(animeGacha!=null)
                animeGacha.Play("AnimationGacha10");
            break;

        case 1:
            spriteHokora.spriteName="hokora_premium";
            if(animeGacha!=null)
                animeGacha.Play("AnimationGacha10Premium");

            spriteHokoraPremium.atlas = atlas;
            spriteHokoraPremium.spriteName="hokora_premium";
            break;

        // Modes 3 to 5 only restyle the overlay with the bonus sprite; they play no clip and leave
        // the base shrine sprite unchanged.
        case 3:
        case 4:
        case 5:
            spriteHokoraPremium.atlas = atlas;
            spriteHokoraPremium.spriteName="hokora_bonus";
            break;

        }
    }

    public void SetFang(MonsterFang fang)
    {
        // Rarities pair into three tiers (1-2, 3-4, 5-6); any other value leaves the previous icon
        // in place.
        switch(fang.Rarity)
        {
        case 1:
        case 2:
            spriteGetFang.spriteName="fang_1";
            break;

        case 3:
        case 4:
            spriteGetFang.spriteName="fang_2";
            break;

        case 5:
        case 6:
            spriteGetFang.spriteName="fang_3";
            break;
        }
    }

    public void SetLightBall(float wait, MonsterFang fang)
    {
        StartCoroutine(makeLightBall(wait, fang));
    }

    IEnumerator makeLightBall(float wait, MonsterFang fang)
    {
        yield return new WaitForSeconds(wait);

        GameObject go = Instantiate(objectLight);
        go.transform.parent=this.transform;
        go.transform.localPosition=Vector3.zero;
        go.transform.localScale=Vector3.one;
        go.SetActive(true);

        // Rarity maps to the same tiers as SetFang: rarity 5 gives (5-1)/2+1 = 3, so clip suffix
        // 3. A null fang gets the middle tier's clip.
        if(fang==null)
            go.GetComponent<Animation>().Play("AnimationGacha10Spehre2");
        else
            go.GetComponent<Animation>().Play("AnimationGacha10Spehre"+((fang.Rarity-1)/2+1));
    }
}
