// TLanguage ids named after their number.

public static class LanguageConstants
{
    /// <summary>
    /// Each value equals the number in its name.
    /// </summary>
    public const int LANGUAGE_240265 = 240265;
    public const int LANGUAGE_240565 = 240565;
    public const int LANGUAGE_240694 = 240694;
    public const int LANGUAGE_240695 = 240695;
    public const int LANGUAGE_240696 = 240696;
    public const int LANGUAGE_241204 = 241204;
}

/// <summary>
/// Member values repeat their names' numbers.
/// </summary>
public enum LanguageId
{
    LANGUAGE_ID_10033 = 10033,
    LANGUAGE_ID_10035 = 10035,
}

public static class LangType
{
    /// <summary>
    /// Members are cast to int at use, as in
    /// TLanguage.GetContent((int)LangType.StringKey.StrID_240851, num).
    /// </summary>
    public enum StringKey
    {
        StrID_240004 = 240004,
        StrID_240851 = 240851,
        StrID_240853 = 240853,
        StrID_240854 = 240854,
        StrID_240855 = 240855,
        StrID_240856 = 240856,
        StrID_240861 = 240861,
        StrID_240862 = 240862,
    }
}
