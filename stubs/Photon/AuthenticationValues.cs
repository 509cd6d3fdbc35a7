// Stands in for PUN's AuthenticationValues: the custom-auth type and its query parameters.
using System;

public class AuthenticationValues
{
    public CustomAuthenticationType AuthType { get; set; }
    public string AuthGetParameters { get; set; } = string.Empty;

    public void AddAuthParameter(string _key, string _value)
    {
        string prefix = string.IsNullOrEmpty(AuthGetParameters) ? string.Empty : "&";
        AuthGetParameters += prefix + Uri.EscapeDataString(_key) + "=" + Uri.EscapeDataString(_value);
    }
}
