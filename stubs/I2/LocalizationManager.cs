// Stands in for I2 Localization (namespace I2.Loc): the scripts import it and call nothing in it, so only the namespace is here.
namespace I2.Loc
{
    public static class LocalizationManager
    {
    }
}
