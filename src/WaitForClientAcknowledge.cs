using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A class that used to wait messages from other clients
/// </summary>
/// <remarks>wait a function until Acknowledge are called with same _ackID for all clients</remarks>
public class WaitForClientAcknowledge
{
	public List<int> m_WaitList = null;

	public FTKPlayerID[] m_AllClients = null;
	public string m_WaitID = null;
	public string m_InvokeMethod = string.Empty;
	public MonoBehaviour m_Owner = null;

	public class AcknowledgeItem
	{
		public string m_AckID;
		public int m_ID;

		public AcknowledgeItem(string _str, int _id)
		{
			m_AckID = _str;
			m_ID = _id;
		}
	}
	/// <summary>
	/// Used for queue to play messages when the WaitForClientAcknowledge instances is not created yet
	/// </summary>
	static private List<AcknowledgeItem> m_AcknowledgeQueue = new List<AcknowledgeItem>();

	/// <summary>
	/// Create WaitForClientAcknowledge
	/// </summary>
	/// <param name="_waitList">wait clients id list</param>
	/// <param name="_allClient">all client FTKPlayerID, may be slightly different</param>
	/// <param name="_waitID">Acknowledge id, to make every message that wait from same place and all clients will receive same id</param>
	/// <param name="_invoke">when all client Acknowledge, what method to call.</param>
	/// <param name="_owner">Monobehaviour that will invoke the method</param>
	public WaitForClientAcknowledge(int[] _waitList, FTKPlayerID[] _allClient, string _waitID, string _invoke, MonoBehaviour _owner)
	{
		m_Owner = _owner;
		// This constructor takes the wait list as given; the other one leaves it null until Wait
		// fills it.
		m_WaitList = FTKUtil.ArrayToList<int>(_waitList);
		m_AllClients = _allClient;
		m_WaitID = _waitID;
		m_InvokeMethod = _invoke;
	}

	/// <summary>
	/// Create WaitForClientAcknowledge
	/// </summary>
	/// <param name="_playIDs">all client FTKPlayerID, may be slightly different</param>
	/// <param name="_owner">Monobehaviour that will invoke the method</param>
	public WaitForClientAcknowledge(FTKPlayerID[] _playIDs, MonoBehaviour _owner)
	{
		m_Owner = _owner;

		// sometime client end up with same pid but different turnIndex
		// so reconstruct the allClient
		// discard the extra instance
		Dictionary<int, int> _turnIndexByPhotonID = new Dictionary<int, int>();
		for(int i=0;i<_playIDs.Length;++i)
		{
			_turnIndexByPhotonID[_playIDs[i].PhotonID] = _playIDs[i].TurnIndex;
		}

		m_AllClients = new FTKPlayerID[_turnIndexByPhotonID.Keys.Count];
		int index = 0;
		foreach(var key in _turnIndexByPhotonID.Keys)
		{
			m_AllClients[index] = new FTKPlayerID(_turnIndexByPhotonID[key], key);
			index++;
		}
	}

	/// <summary>
	/// Start waiting
	/// </summary>
	/// <param name="_func">method to invoke when all clients Acknowledge</param>
	/// <param name="_waitID">Acknowledge id, to make every message that wait from same place and all clients will receive same id</param>
	/// <remarks>wait a function until Acknowledge are called with same _ackID for all clients</remarks>
	public void Wait(string _func, string _waitID)
	{
		if(m_WaitList != null)
		{
			// Wait can be called again on the same instance; the list is rebuilt from m_AllClients
			// each time.
			m_WaitList.Clear();
		}
		else
		{
			m_WaitList = new List<int>(m_AllClients.Length);
		}

		foreach(var id in m_AllClients)
		{
			m_WaitList.Add(id.PhotonID);
		}

		m_WaitID = _waitID;
		m_InvokeMethod = _func;

		// -- in case Chat messages return faster than method completed
		// -- any RPC message will be delay until NetworkingPeer.DispatchIncomingCommands()
		// -- so the Class that start waiting must create at completed method
		// -- but the message may return faster than completed
		for(int i=0;i<m_AcknowledgeQueue.Count;)
		{
			AcknowledgeItem ackItem = m_AcknowledgeQueue[i];
			if(ackItem.m_AckID == _waitID)
			{
				Acknowledge(ackItem.m_AckID, ackItem.m_ID);
				m_AcknowledgeQueue.RemoveAt(i);
			}
			else
			{
				++i;
			}
		}
	}
	/// <summary>
	/// Mark as Acknowledged
	/// </summary>
	/// <param name="_waitFor">wait instance for this id</param>
	/// <param name="_ackID">Acknowledge id, to make every message that wait from same place and all clients will receive same id</param>
	/// <param name="_id">this client id</param>
	/// <returns>While true, the client are receive all other clients</returns>
	///<remarks>wait a function until Acknowledge are called with same _ackID for all clients</remarks>
	///<remarks>if _waitFor is null, then _ackID will be added to queue</remarks>
	public static bool AcknowledgeReceived(WaitForClientAcknowledge _waitFor, string _ackID, int _id)
	{
		if(_waitFor != null)
		{
			return _waitFor.Acknowledge(_ackID, _id);
		}
		else
		{
			// With no waiter yet, the acknowledgement is parked in a static queue that the next
			// Wait with a matching ID will drain.
			m_AcknowledgeQueue.Add(new AcknowledgeItem(_ackID, _id));
			return false;
		}
	}

	private bool Acknowledge(string _ackID, int _id)
	{
		// An acknowledgement for another wait ID (a late one from an earlier wait) is not counted.
		if(_ackID != m_WaitID)
		{
			return false;
		}
		// An acknowledgement after the list is already empty cannot trigger the invoke twice.
		if(m_WaitList.Count > 0)
		{
			// Removing an ID that is not in the list, or removing one twice, is a no-op.
			m_WaitList.Remove(_id);
			if(m_WaitList.Count == 0)
			{
				// Every client sees completion, but only the master client runs the invoke, so the
				// follow-up runs once.
				if(PhotonNetwork.isMasterClient)
				{
                    m_Owner.Invoke(m_InvokeMethod, 0.0f);
				}

				return true;
			}
		}
		else if(PhotonNetwork.isMasterClient)
		{
			Debug.LogError("WaitForClientAcknowledge: " + _ackID + " " + _id);
		}
		return false;
	}

}
