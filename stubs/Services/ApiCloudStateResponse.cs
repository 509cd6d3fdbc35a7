// Stands in for the game web API's answer to a cloud state request.
using System;
using System.Collections.Generic;

[Serializable]
public class ApiCloudStateResponse
{
    public bool success;
    public List<ApiCloudState> data = new List<ApiCloudState>();
}
