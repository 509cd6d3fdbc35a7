/*
 * Makes an impassable hazard hex that erupts every few new rounds and may spread timed fire to
 * free land neighbors. Awake2 picks the interval, and UpdateTurn counts rounds to it.
 */
using GridEditor;
using UnityEngine;

public class MiniHexVolcano : MiniHexHazard
{
	public FTK_enemyCombat.DestroyHex m_Destroy;

	public FTK_enemyCombat.DestroyHex m_OrDestroy;

	[FTKSerialize]
	private int m_EruptionRoundCount;

	[FTKSerialize]
	private int m_Eruption;

	public override void Awake2()
	{
		base.Awake2();
		if (FTKHub.Instance.m_OverworldCamera.enabled)
		{
			FTKHub.Instance.m_CameraShakeManager.CameraShake(2, FTKHub.Instance.m_OverworldCamera);
		}
		AppearHex(FTK_hexDecayTime.ID.VerySlow);
		// Integer Random.Range excludes the max, so a min of 3 and a max of 6 gives 3, 4 or 5.
		m_Eruption = UnityEngine.Random.Range(GameLogic.Instance.m_VolcanoManager.m_EruptionMin, GameLogic.Instance.m_VolcanoManager.m_EruptionMax);
	}

	public override void Initialize()
	{
		base.Initialize();
		AttachGameObject(null);
	}

	public override bool CanTravel()
	{
		return false;
	}

	public override void UpdateTurn(bool _isNewRound)
	{
		base.UpdateTurn(_isNewRound);
		if (_isNewRound)
		{
			m_EruptionRoundCount++;
			// The count resets after an eruption, so eruptions repeat every m_Eruption new rounds.
			if (m_EruptionRoundCount == m_Eruption)
			{
				m_EruptionRoundCount = 0;
				EruptVolcano();
			}
		}
	}

	private void EruptVolcano()
	{
		foreach (HexLand neighbor in m_HexLand.m_Neighbors)
		{
			// Each empty, passable land neighbor with no POI and no players catches fire with a
			// 60% chance.
			if (neighbor.CanTravel() && !neighbor.GetPOI() && !neighbor.IsWater() && neighbor.m_PlayersInHex.Count <= 0 && UnityEngine.Random.value <= 0.6f)
			{
				CreateFireHex(neighbor);
			}
		}
	}

	public void CreateFireHex(HexLand _hexland)
	{
		// The lifetime is 3, 4 or 5, since the max is exclusive.
		int lifeTime = UnityEngine.Random.Range(3, 6);
		GameObject fire = PhotonNetwork.InstantiateSceneObject("MMfire", _hexland.transform.position, Quaternion.identity, 0, new object[] { false, _hexland.m_ParentIndex, _hexland.m_Index, lifeTime });
		fire.GetComponent<MiniHexInfo>().RPCAllSelf("StateDataDeserialize", string.Empty, true);
	}
}
