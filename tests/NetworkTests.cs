/*
 * Exercises continuations in a simulated Photon room: ContinueFSM callbacks, the
 * ContinueFSMManager registry keyed by caller id and continuation id, their 8-byte serialization,
 * client acknowledgement waits, and the network MC's wait for client RPCs. EnterRoom gives each
 * test a new scene with the manager, then reconnects, creates a room and adds the named remote
 * players. It runs a frame after each network step so the connection state settles. Errors hooks
 * the Unity log and collects only error-level messages for assertions.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Target for WaitForClientAcknowledge. The wait calls the method by the name passed to Wait,
    /// so it must stay "AllAcknowledged"; m_Done counts the calls.
    /// </summary>
    public class AckOwner : MonoBehaviour
    {
        public int m_Done;

        void AllAcknowledged()
        {
            m_Done++;
        }
    }

    /// <summary>A fresh scene with the continuation manager, in a room with the given remote players.</summary>
    static ContinueFSMManager EnterRoom(params string[] _others)
    {
        Scene.Empty();
        ContinueFSMManager manager = SceneBuilder.Create<ContinueFSMManager>("ContinueFSMManager");
        PhotonNetwork.Disconnect();
        EngineLoop.RunFrame();
        PhotonNetwork.ConnectToBestCloudServer("test");
        EngineLoop.RunFrame();
        PhotonNetwork.CreateRoom("test");
        foreach (string other in _others)
        {
            PhotonNetwork.RemotePlayerJoined(other);
        }
        EngineLoop.RunFrame();
        // The player list holds the local player plus one entry per remote name.
        Assert.Equal(1 + _others.Length, PhotonNetwork.playerList.Length);
        return manager;
    }

    static List<string> Errors()
    {
        List<string> errors = new List<string>();
        Application.logMessageReceived += (_text, _stack, _type) =>
        {
            if (_type == LogType.Error)
            {
                errors.Add(_text);
            }
        };
        return errors;
    }

    [Fact]
    public void ContinuationRunsOnceEveryAwaitedClientContinued()
    {
        ContinueFSMManager manager = EnterRoom("Bob");
        int ran = 0;
        // Waiting on all clients with one remote present, a local Continue alone does not run the
        // callback. The ContinueRPC for the same caller and id runs it once and removes the entry
        // from the registry.
        ContinueFSM all = new ContinueFSM(() => ran++, ContinueFSM.WaitClients.All);
        all.Continue();
        Assert.Equal(0, ran);
        manager.ContinueRPC(all.m_CallerID, all.m_ID, null);
        Assert.Equal(1, ran);
        Assert.False(manager.m_ContinueFSMs[all.m_CallerID].ContainsKey(all.m_ID));

        // With WaitClients.None, Continue runs the callback at once.
        new ContinueFSM(() => ran++, ContinueFSM.WaitClients.None).Continue();
        Assert.Equal(2, ran);

        object got = null;
        // A value passed to Continue, or stored first with SetObject and then continued without
        // one, reaches the value callback.
        new ContinueFSM(_v => got = _v).Continue(5);
        Assert.Equal(5, got);
        ContinueFSM stored = new ContinueFSM(_v => got = _v);
        stored.SetObject("stored");
        stored.Continue();
        Assert.Equal("stored", got);

        PlayMakerFSM fsm = SceneBuilder.Create<PlayMakerFSM>("TitleFSM");
        // The FSM target sends the "Continue" event, so the FSM moves from no state into
        // "Continue" on the local Continue call.
        ContinueFSM toFsm = new ContinueFSM(fsm.Fsm, "Continue", ContinueFSM.WaitClients.AllButSelf);
        Assert.Equal("", fsm.ActiveStateName);
        toFsm.Continue();
        Assert.Equal("Continue", fsm.ActiveStateName);
    }

    [Fact]
    public void ContinueRPCForAnUnknownCallerOrIdLogsAndDoesNothing()
    {
        ContinueFSMManager manager = EnterRoom();
        List<string> errors = Errors();
        int ran = 0;
        ContinueFSM waiting = new ContinueFSM(() => ran++);
        // An unknown caller logs "ContinueRPC no 99". A known caller with an unknown id logs
        // "caller-id", here with caller 1. Neither runs the waiting callback or removes it from
        // the registry.
        manager.RPCAllSelf("ContinueRPC", 99, waiting.m_ID, null);
        manager.RPCAllSelf("ContinueRPC", waiting.m_CallerID, waiting.m_ID + 1, null);
        Assert.Equal(new[] { "ContinueRPC no 99", "ContinueRPC no 1-" + (waiting.m_ID + 1) }, errors);
        Assert.Equal(0, ran);
        Assert.Same(waiting, manager.m_ContinueFSMs[1][waiting.m_ID]);
    }

    [Fact]
    public void SerializedContinuationCarriesCallerAndId()
    {
        ContinueFSMManager manager = EnterRoom("Bob");
        ContinueFSM own = new ContinueFSM(() => { });
        // Two ints, caller id then id, make 8 bytes. Deserializing a local continuation returns
        // the registered object itself.
        byte[] bytes = ContinueFSM.Serialize(own);
        Assert.Equal(8, bytes.Length);
        Assert.Same(own, ContinueFSM.Deserialize(bytes));

        // Writes an unknown pair (2, 40) the same way. Deserializing creates a proxy registered
        // under that caller and id, and the proxy serializes back to the same bytes.
        byte[] remote = new byte[8];
        int offset = 0;
        Protocol.Serialize(2, remote, ref offset);
        Protocol.Serialize(40, remote, ref offset);
        ContinueFSM proxy = (ContinueFSM)ContinueFSM.Deserialize(remote);
        Assert.Equal((2, 40), (proxy.m_CallerID, proxy.m_ID));
        Assert.Same(proxy, manager.m_ContinueFSMs[2][40]);
        Assert.Equal(remote, ContinueFSM.Serialize(proxy));
    }

    [Fact]
    public void AcknowledgementInvokesTheOwnerOnceEveryClientAcknowledged()
    {
        EnterRoom("Bob");
        AckOwner owner = SceneBuilder.Create<AckOwner>("Owner");
        List<string> errors = Errors();
        // The three ids use two distinct second values, and the wait list holds {1, 2};
        // acknowledgements are given with these values.
        FTKPlayerID[] players = { new FTKPlayerID(0, 1), new FTKPlayerID(1, 2), new FTKPlayerID(2, 2) };

        WaitForClientAcknowledge wait = new WaitForClientAcknowledge(players, owner);
        wait.Wait("AllAcknowledged", "turn");
        // An acknowledgement with another tag does not count and leaves the wait list unchanged.
        Assert.False(WaitForClientAcknowledge.AcknowledgeReceived(wait, "move", 1));
        Assert.Equal(new List<int> { 1, 2 }, wait.m_WaitList);
        // Acknowledging from 1 removes it but returns false. The one from 2 completes the wait and
        // returns true, and the owner is called on the next frame, not at once.
        Assert.False(WaitForClientAcknowledge.AcknowledgeReceived(wait, "turn", 1));
        EngineLoop.RunFrame();
        Assert.Equal(0, owner.m_Done);
        Assert.True(WaitForClientAcknowledge.AcknowledgeReceived(wait, "turn", 2));
        EngineLoop.RunFrame();
        Assert.Equal(1, owner.m_Done);
        // A repeat from 2 after completion returns false and logs "WaitForClientAcknowledge: turn
        // 2".
        Assert.False(WaitForClientAcknowledge.AcknowledgeReceived(wait, "turn", 2));
        Assert.Equal(new[] { "WaitForClientAcknowledge: turn 2" }, errors);

        // With no wait yet, the acknowledgement for "early" from 2 is held, so a later Wait with
        // that tag starts with only 1 waiting.
        Assert.False(WaitForClientAcknowledge.AcknowledgeReceived(null, "early", 2));
        WaitForClientAcknowledge late = new WaitForClientAcknowledge(players, owner);
        late.Wait("AllAcknowledged", "early");
        Assert.Equal(new List<int> { 1 }, late.m_WaitList);
        Assert.True(WaitForClientAcknowledge.AcknowledgeReceived(late, "early", 1));
        EngineLoop.RunFrame();
        Assert.Equal(2, owner.m_Done);
    }

    [Fact]
    public void RPCAllSelfRunsThePunRPCOnTheObjectWithItsArguments()
    {
        ContinueFSMManager manager = EnterRoom();
        object got = null;
        ContinueFSM cfsm = new ContinueFSM(_v => got = _v);
        // RPCAllSelf runs the named RPC on the local object with these arguments, so the value
        // reaches the callback.
        manager.RPCAllSelf("ContinueRPC", cfsm.m_CallerID, cfsm.m_ID, "result");
        Assert.Equal("result", got);
    }

    [Fact]
    public void WaitForClientRPCCompleteCompletesOnceAfterTheClientsAnswered()
    {
        EnterRoom();
        FTKNetworkMC mc = SceneBuilder.Create<FTKNetworkMC>("NetworkMC");
        int done = 0;
        // Two registrations under one key complete on the next frame with a single callback run,
        // and the key's ready count is 2.
        mc.WaitForClientRPCComplete("sync", () => done++);
        mc.WaitForClientRPCComplete("sync", () => done++);
        Assert.Equal(0, done);
        EngineLoop.RunFrame();
        Assert.Equal(1, done);
        Assert.Equal(2, mc.m_ClientsReady["sync"]);
    }
}
