using System;
using UnityEngine;

/// <summary>
/// The hazards and round managers in the scene: the prefabs the network makes during play (fire, chaos,
/// mini encounter, dead adventurer) and the camera shake the hub reaches.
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
        FTKHub.Instance.m_CameraShakeManager = GameObject.Find("MainCamera").GetComponent<CameraShakeManager>();
    }

    static void Prefab<T>(string _name, MiniHexInfo.MiniHexType _type, GameObject _parent) where T : MiniHexInfo
    {
        GameObject go = new GameObject(_name);
        go.transform.SetParent(_parent.transform, false);
        go.AddComponent<PhotonView>();
        go.AddComponent<T>().m_MiniHexType = _type;
        Resources.Register(_name, go);
    }
}
