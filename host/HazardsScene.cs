using System;
using UnityEngine;

/// <summary>
/// The hazards and round managers in the scene: the prefabs the network makes during play (fire, chaos,
/// mini encounter, portal), the camera shake the hub reaches and the upkeep's decay rounds.
/// </summary>
public static class HazardsScene
{
    public static void Build()
    {
        GameObject prefabs = new GameObject("HazardPrefabs");
        prefabs.SetActive(false);
        Prefab<MiniHexFire>("MMfire", MiniHexInfo.MiniHexType.Fire, prefabs);
        Prefab<MiniHexChaos>("MMchaos", MiniHexInfo.MiniHexType.Chaos, prefabs);
        Prefab<MiniEncounter>("MMminiEncounter", MiniHexInfo.MiniHexType.MiniEncounter, prefabs);
        Prefab<MiniHexPortal>("MMportal", MiniHexInfo.MiniHexType.Portal, prefabs);
        FTKHub.Instance.m_CameraShakeManager = GameObject.Find("MainCamera").GetComponent<CameraShakeManager>();
        MiscManager misc = GameLogic.Instance.m_MiscManager;
        misc.m_PortalDecay = 6;
        misc.m_SafeCampDecay = 3;
    }

    static void Prefab<T>(string _name, MiniHexInfo.MiniHexType _type, GameObject _parent) where T : MiniHexInfo
    {
        GameObject go = new GameObject(_name);
        go.transform.SetParent(_parent.transform, false);
        go.AddComponent<PhotonView>();
        T poi = go.AddComponent<T>();
        poi.m_MiniHexType = _type;
        poi.m_FollowHelper = go.AddComponent<FollowHelper>();
        Resources.Register(_name, go);
    }
}
