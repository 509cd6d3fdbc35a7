/*
 * Works out, for a quest destination hex, where the camera pans, whether it pans at all, and
 * whether the destination stays hidden or gets revealed.
 */
using UnityEngine;

public class QuestDestInfo
{
	public QuestDestInfo(Quest _q, HexLandID _hid)
	{
		this.m_HexLand = _hid.GetHexLand();
		this.m_CameraPan = true;
		bool isHidden = false;
		// An existing POI decides hiddenness by its own flag. Only when there is no POI does a
		// story quest's hidden-destination setting apply.
		if (this.m_HexLand.m_POI)
		{
			if (this.m_HexLand.m_POI.m_Hidden)
			{
				isHidden = true;
			}
		}
		else if (_q.IsStoryQuest() && _q.m_StoryQuest.m_HiddenDestination)
		{
			isHidden = true;
		}
		if (_q.IsStoryQuest())
		{
			this.m_CameraPan = !_q.m_StoryQuest.m_NoCameraPan;
		}
		if (isHidden)
		{
			if (_q.m_StoryQuest != null && _q.m_StoryQuest.m_RevealIfHidden)
			{
				this.m_CameraPanPos = this.m_HexLand.transform.position;
				this.m_Hidden = false;
				this.m_RevealPOI = true;
			}
			else
			{
				// A destination that stays hidden pans to its realm's average center rather than
				// the hex itself.
				this.m_CameraPanPos = GameLogic.Instance.m_RealmAverageCenters[this.m_HexLand.m_HexInfo.m_Realm];
				this.m_Hidden = true;
			}
		}
		else
		{
			this.m_CameraPanPos = this.m_HexLand.transform.position;
			this.m_Hidden = false;
		}
	}

	public HexLand m_HexLand;

	public Vector3 m_CameraPanPos;

	public bool m_Hidden;

	public bool m_CameraPan;

	public bool m_RevealPOI;
}
