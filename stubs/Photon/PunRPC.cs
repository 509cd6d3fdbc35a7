// Stands in for PUN's [PunRPC] attribute: marks a method a PhotonView may call by name.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
