public partial class CharacterOverworld
{
    public enum ResurrectionType
    {
        Normal,
        Town,
        Sanctum,
        Combat,
    }
}
