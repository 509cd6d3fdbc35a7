// Stands in for PUN's enums: regions, connection states, disconnect causes, RPC targets and auth types.
public enum CloudRegionCode
{
    eu = 0,
    us = 1,
    asia = 2,
    jp = 3,
    none = 4,
    au = 5,
    usw = 6,
    sa = 7,
    cae = 8,
    kr = 9,
    @in = 10,
    ru = 11,
    rue = 12,
    cn = 13,
}

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
}

public enum DisconnectCause
{
    ExceptionOnConnect = 1023,
    DisconnectByServerTimeout = 1041,
    DisconnectByServerLogic = 1043,
    InvalidAuthentication = 32767,
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllViaServer,
}

public enum CustomAuthenticationType : byte
{
    Custom = 0,
}
