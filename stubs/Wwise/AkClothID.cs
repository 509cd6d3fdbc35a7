// Stands in for the Wwise integration's cloth id: which cloth sound an armor makes.
[System.Serializable]
public class AkClothID
{
}
