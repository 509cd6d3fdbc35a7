/*
 * Network object subclass whose constructor, Start and Update bodies are empty.
 */
using GridEditor;
using UnityEngine;

public class NetworkMiniHex : FTKNetworkObject
{
	public NetworkMiniHex()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
