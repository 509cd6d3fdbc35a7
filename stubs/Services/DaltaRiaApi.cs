// Stands in for the game's web API client: cloud states come from the JSON file (an array of states) that the CLOUD_STATES_FILE environment variable names.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class DaltaRiaApi
{
    public const string c_CloudStatesFileVariable = "CLOUD_STATES_FILE";

    /// <summary>There is no warning server here: the answer is that there is no warning.</summary>
    public void GetServerWarningMessage(CloudRegionCode _region, Action<string> _callback)
    {
        _callback(string.Empty);
    }

    public void GetCloudStates(Action<ApiCloudStateResponse> _callback)
    {
        ApiCloudStateResponse response = new ApiCloudStateResponse { success = true };
        string file = Environment.GetEnvironmentVariable(c_CloudStatesFileVariable);
        if (!string.IsNullOrEmpty(file))
        {
            try
            {
                response.data = JsonConvert.DeserializeObject<List<ApiCloudState>>(File.ReadAllText(file)) ?? response.data;
            }
            catch (Exception xcp) when (xcp is IOException || xcp is UnauthorizedAccessException || xcp is JsonException)
            {
                Debug.LogWarning("Cloud states could not be read from " + file + ": " + xcp.Message);
                response.success = false;
            }
        }
        _callback(response);
    }
}
