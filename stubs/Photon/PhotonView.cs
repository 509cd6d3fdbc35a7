// Stands in for PUN's PhotonView: every RPC target is this machine's one client, so RPCs run on this object's components.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
    public object[] instantiationData;

    /// <summary>Every view belongs to this machine's one client.</summary>
    public bool isMine { get { return true; } }

    public void RPC(string _methodName, PhotonTargets _target, params object[] _parameters)
    {
        // With no other client, Others reaches nobody here, where PUN would run it on the other
        // machines; AllViaServer is deferred and every other target runs at once.
        if (_target == PhotonTargets.AllViaServer)
        {
            PhotonNetwork.Defer(() =>
            {
                if (this != null)
                {
                    Execute(_methodName, _parameters);
                }
            });
        }
        else if (_target != PhotonTargets.Others)
        {
            Execute(_methodName, _parameters);
        }
    }

    public void RPC(string _methodName, PhotonPlayer _targetPlayer, params object[] _parameters)
    {
        // An RPC to any other player is dropped, where PUN would run it on that player's machine.
        if (_targetPlayer.ID == PhotonNetwork.player.ID)
        {
            Execute(_methodName, _parameters);
        }
    }

    void Execute(string _methodName, object[] _parameters)
    {
        object[] args = _parameters ?? new object[0];
        int called = 0;
        foreach (UnityEngine.MonoBehaviour component in GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo method = FindRPC(component.GetType(), _methodName, args);
            if (method == null)
            {
                continue;
            }
            called++;
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
        if (called == 0)
        {
            Debug.LogError("PhotonView on " + name + " has no [PunRPC] method \"" + _methodName + "\" that takes " + args.Length + " argument(s)");
        }
    }

    static MethodInfo FindRPC(Type _type, string _methodName, object[] _args)
    {
        for (Type t = _type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == _methodName && m.IsDefined(typeof(PunRPC), true) && Fits(m.GetParameters(), _args))
                {
                    return m;
                }
            }
        }
        return null;
    }

    static bool Fits(ParameterInfo[] _params, object[] _args)
    {
        if (_params.Length != _args.Length)
        {
            return false;
        }
        for (int i = 0; i < _args.Length; ++i)
        {
            Type type = _params[i].ParameterType;
            if (_args[i] == null ? type.IsValueType : !type.IsInstanceOfType(_args[i]))
            {
                return false;
            }
        }
        return true;
    }
}
