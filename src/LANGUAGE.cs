/// <summary>
/// The two text languages that LanguageManager can load.
/// </summary>
public enum LANGUAGE
{
    VIETNAMESE,
    ENGLISH
}
