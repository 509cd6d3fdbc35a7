/*
 * Drives the scene from typed commands and reports what each one changes. A command can raise
 * network or Steam events, click an object, wait, or reach a component's method or field by
 * reflection. The engine is then advanced and a screen diff is returned. The screen is a map from
 * each active object's path to its quoted text, its bracketed material name, or an empty string.
 * m_Screen keeps the previous map, so each report lists "+" new paths, "*" changed values and "-"
 * paths gone since the last command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Takes the typed commands the way the scene's buttons and FSM actions reach the scripts, and tells what changed on screen.
/// </summary>
public class Shell
{
    /// <summary>
    /// This is filled when the Shell is built, so the first command is compared with the scene as
    /// it stood then.
    /// </summary>
    Dictionary<string, string> m_Screen = Snapshot();

    public static GameObject Find(string _path)
    {
        // Inactive objects are searched too, and the first match wins. A bare name matches any
        // path ending in "/name": "Close" finds ".../uiBuyMenuHud/Close", while "lose" matches
        // nothing.
        return Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => PathOf(g.transform) == _path || PathOf(g.transform).EndsWith("/" + _path));
    }

    /// <summary>
    /// The object's path of names; a name that several siblings share gets the sibling's place, as in "Row#2".
    /// </summary>
    public static string PathOf(Transform _t)
    {
        string name = _t.name;
        // Two children named Row at sibling indexes 2 and 3 become "Row#2" and "Row#3". The index
        // counts all siblings, not only those sharing the name, and a unique name gets no suffix.
        if (_t.parent != null && _t.parent.Cast<Transform>().Count(s => s.name == name) > 1)
        {
            name += "#" + _t.GetSiblingIndex();
        }
        return _t.parent == null ? name : PathOf(_t.parent) + "/" + name;
    }

    static Dictionary<string, string> Snapshot()
    {
        Dictionary<string, string> screen = new Dictionary<string, string>();
        // Only objects active in the hierarchy count, so anything under an inactive holder is
        // absent from the map.
        foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.activeInHierarchy))
        {
            string path = PathOf(go.transform);
            Text text = go.GetComponent<Text>();
            Renderer r = go.GetComponent<Renderer>();
            // Visible non-empty text wins over a renderer. An object with neither maps to an empty
            // string but is still tracked for "+" and "-".
            screen[path] = text != null && text.enabled && text.text.Length > 0 ? "\"" + text.text + "\"" : r != null && r.material != null ? "[" + r.material.name + "]" : string.Empty;
        }
        return screen;
    }

    public string Show()
    {
        // Show does not touch m_Screen, so the next command is still compared with the map from
        // the command before.
        return string.Concat(Snapshot().Where(p => p.Value.Length > 0).OrderBy(p => p.Key).Select(p => p.Key + ": " + p.Value + "\n"));
    }

    public string Execute(string _line)
    {
        // Repeated spaces collapse, because empty words are dropped.
        string[] words = _line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        StringBuilder output = new StringBuilder();
        if (words[0] == "show")
        {
            return Show();
        }
        if (words[0] == "wait" && words.Length > 1)
        {
            // InvariantCulture makes "0.5" parse the same in any locale.
            EngineLoop.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "join" && words.Length > 1)
        {
            PhotonNetwork.RemotePlayerJoined(words[1]);
            EngineLoop.RunFrames(2);
        }
        else if (words[0] == "leave" && words.Length > 1)
        {
            PhotonNetwork.RemotePlayerLeft(int.Parse(words[1]));
            EngineLoop.RunFrames(2);
        }
        else if (words[0] == "fail" && words.Length > 1)
        {
            // The cause name matches without regard to case. An unknown name throws, and the error
            // reaches Program's loop.
            PhotonNetwork.ConnectionFailed((DisconnectCause)Enum.Parse(typeof(DisconnectCause), words[1], true));
            EngineLoop.RunFrames(2);
        }
        else if (words[0] == "room" && words.Length > 1)
        {
            // Listing a room runs no frames before the diff.
            PhotonNetwork.RemoteRoomListed(new RoomInfo { Name = words[1], PlayerCount = 1, MaxPlayers = (byte)GameFlowMC.gMaxPlayers });
        }
        else if (words[0] == "lobby" && words.Length > 2)
        {
            SteamMatchmaking.SetLobbyData(new CSteamID(ulong.Parse(words[1])), "joininfo", words[2]);
        }
        else if (words[0] == "invite" && words.Length > 1)
        {
            SteamMatchmaking.InviteAccepted(new CSteamID(ulong.Parse(words[1])));
            EngineLoop.RunFrames(2);
        }
        else if ((words[0] == "click" || words[0] == "rightclick") && words.Length > 1)
        {
            GameObject target = Find(words[1]);
            if (target == null)
            {
                // A missing object returns at once without a diff and leaves m_Screen unchanged.
                return "no object " + words[1] + "\n";
            }
            EventSystem.Click(target, words[0] == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right);
            EngineLoop.RunFrame();
        }
        else if (words.Length > 1)
        {
            // Any other command of two or more words is read as an object path, a method name and
            // its arguments.
            string error = Call(words[0], words[1], words.Skip(2).ToArray());
            if (error != null)
            {
                return error + "\n";
            }
            EngineLoop.RunFrame();
        }
        else
        {
            // One unrecognized word prints the command list.
            return "commands: <object path> <method> [arguments], click <object path>, rightclick <object path>, wait <seconds>, join <nickname>, leave <player id>, fail <disconnect cause>, room <name>, lobby <id> <join info>, invite <lobby id>, show, quit\n";
        }
        Dictionary<string, string> now = Snapshot();
        foreach (KeyValuePair<string, string> p in now.OrderBy(p => p.Key))
        {
            string before;
            if (!m_Screen.TryGetValue(p.Key, out before))
            {
                output.Append("+ " + p.Key + (p.Value.Length > 0 ? ": " + p.Value : "") + "\n");
            }
            else if (before != p.Value)
            {
                output.Append("* " + p.Key + ": " + p.Value + "\n");
            }
        }
        foreach (string gone in m_Screen.Keys.Except(now.Keys).OrderBy(k => k))
        {
            output.Append("- " + gone + "\n");
        }
        // The new map becomes the reference for the next command.
        m_Screen = now;
        return output.ToString();
    }

    static string Call(string _path, string _method, string[] _args)
    {
        GameObject target = Find(_path);
        if (target == null)
        {
            return "no object " + _path;
        }
        // Components are searched in order and each class up its base chain. The first method with
        // the given name and argument count wins, so overloads of equal count are not told apart.
        foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
        {
            for (Type t = b.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == _method && x.GetParameters().Length == _args.Length);
                if (m == null)
                {
                    continue;
                }
                try
                {
                    object[] values = m.GetParameters().Select((p, i) => Convert(_args[i], p.ParameterType)).ToArray();
                    object ret = m.Invoke(b, values);
                    // A returned coroutine is started on the same component. Any other non-void
                    // result is only logged.
                    if (ret is System.Collections.IEnumerator e)
                    {
                        b.StartCoroutine(e);
                    }
                    else if (m.ReturnType != typeof(void))
                    {
                        Debug.Log(_method + ": " + ret);
                    }
                }
                catch (TargetInvocationException xcp)
                {
                    // An exception thrown by the method itself is logged and null is still
                    // returned, so the frame runs and the diff is printed. Conversion errors are
                    // not caught here.
                    Debug.LogException(xcp.InnerException);
                }
                return null;
            }
        }
        // With one argument and no method found, a public field of that name is tried. A generic
        // list field gets the converted value appended, while any other field is assigned.
        if (_args.Length == 1)
        {
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
            {
                FieldInfo f = b.GetType().GetField(_method, BindingFlags.Instance | BindingFlags.Public);
                if (f != null && f.FieldType.IsGenericType && f.GetValue(b) is System.Collections.IList list)
                {
                    list.Add(Convert(_args[0], f.FieldType.GetGenericArguments()[0]));
                    return null;
                }
                if (f != null)
                {
                    f.SetValue(b, Convert(_args[0], f.FieldType));
                    return null;
                }
            }
        }
        return "no method " + _method + " with " + _args.Length + " arguments on " + _path;
    }

    static object Convert(string _arg, Type _type)
    {
        // Enum names match without regard to case. Objects and components are found by Find, so an
        // unknown path gives null.
        if (_type.IsEnum)
        {
            return Enum.Parse(_type, _arg, true);
        }
        if (_type == typeof(GameObject))
        {
            return Find(_arg);
        }
        if (typeof(Component).IsAssignableFrom(_type))
        {
            return Find(_arg)?.GetComponent(_type);
        }
        if (_type == typeof(ContinueFSM) && _arg.StartsWith("accept:"))
        {
            // "accept:Menu/Reward" builds the inner ContinueFSM from the object at Menu/Reward. It
            // then wraps it so that continuing calls AcceptChooseReward with the value and that
            // inner one.
            ContinueFSM next = (ContinueFSM)Convert(_arg.Substring("accept:".Length), _type);
            return new ContinueFSM(_v => uiChooseRewardMenu.AcceptChooseReward(_v, next));
        }
        if (_type == typeof(ContinueFSM))
        {
            return new ContinueFSM(Find(_arg).GetComponent<PlayMakerFSM>().Fsm, null);
        }
        // Anything else goes through ChangeType with the invariant culture, so numbers use a dot
        // as the decimal mark.
        return System.Convert.ChangeType(_arg, _type, CultureInfo.InvariantCulture);
    }
}
