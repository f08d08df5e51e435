/*
 * Stores animation play information and per-node animation data in a serializable asset, and finds
 * one node's data by its ID.
 */
using UnityEngine;

[System.Serializable]
public class Script_SpriteStudio_AnimationReferenced : ScriptableObject
{
	public	Library_SpriteStudio.AnimationInformationPlay[]	ListInformationAnimation;
	public	Library_SpriteStudio.AnimationData[]			ListNodeAnimationData;
	
	public Library_SpriteStudio.AnimationData DataGetNode(int NodeID)
	{
		if(null == ListNodeAnimationData)
		{
			return(null);
		}
		// Scans the array in order and returns the first entry whose ID matches, or null if no
		// entry matches.
		for(int i = 0; i < ListNodeAnimationData.Length; i++)
		{
			if((null != ListNodeAnimationData) && (NodeID == ListNodeAnimationData[i].ID))
			{
				return(ListNodeAnimationData[i]);
			}
		}
		return(null);
	}
}
