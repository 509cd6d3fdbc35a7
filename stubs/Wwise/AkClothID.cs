// Stands in for the Wwise integration's AkClothID: a serialized cloth sound material id.
using System;

[Serializable]
public class AkClothID
{
}
