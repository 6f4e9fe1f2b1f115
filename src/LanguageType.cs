/// <summary>
/// The languages TestLanguage switches between; each name is an I2 language name.
/// </summary>
public enum LanguageType
{
    Chinese,
    English
}
