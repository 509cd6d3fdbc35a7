using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class FTKUtil
{
    public static List<T> ArrayToList<T>(T[] _array)
    {
        return new List<T>(_array);
    }

    public static T[] ListToArray<T>(List<T> _list)
    {
        return _list.ToArray();
    }

    /// <summary>
    /// Rounds halves away from zero, so 2.5 gives 3 and -2.5 gives -3.
    /// </summary>
    public static int RoundToInt(float _f)
    {
        return (int)Math.Round(_f, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Shuffles the list in place with the given random, so clients sharing its seed get the same order.
    /// </summary>
    public static void Shuffle<T>(List<T> _list, FTKRandom _rand)
    {
        for (int i = _list.Count - 1; i > 0; --i)
        {
            int j = _rand.Range(0, i + 1);
            T swap = _list[i];
            _list[i] = _list[j];
            _list[j] = swap;
        }
    }

    /// <summary>
    /// A price: the base value scaled, never below one gold for something that costs.
    /// </summary>
    public static int Price(int _baseValue, float _multiplier)
    {
        return _baseValue > 0 ? Math.Max(1, RoundToInt(_baseValue * _multiplier)) : 0;
    }

    /// <summary>
    /// The first transform of that name below _root, depth first; _root itself is not matched.
    /// </summary>
    public static Transform FindTransformRecursive(Transform _root, string _name)
    {
        foreach (Transform child in _root)
        {
            if (child.name == _name)
            {
                return child;
            }
            Transform found = FindTransformRecursive(child, _name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void SetLightProbe(GameObject _go, bool _use)
    {
        foreach (Renderer r in _go.GetComponentsInChildren<Renderer>(true))
        {
            r.useLightProbes = _use;
        }
    }

    public static void SetUpdateOffscreen(GameObject _go, bool _update)
    {
        foreach (SkinnedMeshRenderer r in _go.GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            r.updateWhenOffscreen = _update;
        }
    }

    public static void FillDropdown(Dropdown _dropdown, string[] _options, FTKLocalizationUI.TableName _table, int _selected)
    {
        _dropdown.ClearOptions();
        List<string> options = new List<string>();
        foreach (string option in _options)
        {
            options.Add(_table == FTKLocalizationUI.TableName.TextMenu ? FTKHub.Localized<Google2u.TextMenu>(option) : option);
        }
        _dropdown.AddOptions(options);
        _dropdown.SetValueWithoutNotify(_selected);
        _dropdown.RefreshShownValue();
    }

    /// <summary>
    /// The rectangle a UI element covers, from its pivot position, size and scale.
    /// </summary>
    public static Rect GetScreenRect(RectTransform _rect, Canvas _canvas, bool _isItem)
    {
        Vector3 pos = _rect.position;
        Vector3 scale = _rect.lossyScale;
        Rect r = _rect.rect;
        return new Rect(pos.x + r.x * scale.x, pos.y + r.y * scale.y, r.width * scale.x, r.height * scale.y);
    }

    /// <summary>
    /// Reads a join secret of the form room|region|version.
    /// </summary>
    public static bool DecodeJoinSecret(string _secret, out string _roomName, out CloudRegionCode _region, out string _version)
    {
        _roomName = string.Empty;
        _region = CloudRegionCode.none;
        _version = string.Empty;
        string[] parts = (_secret ?? string.Empty).Split('|');
        if (parts.Length != 3 || parts[0].Length == 0 || !Enum.TryParse(parts[1], out _region) || !Enum.IsDefined(typeof(CloudRegionCode), _region))
        {
            _region = CloudRegionCode.none;
            return false;
        }
        _roomName = parts[0];
        _version = parts[2];
        return true;
    }

    public static void SendEventSubFSM(Component _owner, string _event)
    {
        foreach (PlayMakerFSM fsm in _owner.GetComponents<PlayMakerFSM>())
        {
            fsm.SendEvent(_event);
        }
    }

    public static void SetFSMGlobalGameObject(string _name, GameObject _go)
    {
        HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmGameObject(_name).Value = _go;
    }

    public static void SetFSMGlobalObject(string _name, UnityEngine.Object _object)
    {
        HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmObject(_name).Value = _object;
    }
}
