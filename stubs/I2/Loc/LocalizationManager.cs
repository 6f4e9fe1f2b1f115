// Stands in for I2 Localization's manager: it only holds the language that was set.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; }
    }
}
