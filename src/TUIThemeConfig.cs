// Row ids and row types of the ui_theme table (Com.Data.TUITheme).

public static class TUIThemeConfig
{
    public const int Like_Bg_UnClick = Com.Data.TUITheme.SPRITE_WATCH_LIKE;
}

/// <summary>
/// Name colours: Green for the player's own side, Blue for the others.
/// </summary>
public static class ColorType
{
    public const int Green = Com.Data.TUITheme.COLOR_NAME_MY;
    public const int Blue = Com.Data.TUITheme.COLOR_NAME_OTHER;
}

/// <summary>
/// The type column of a view's theme rows, which picks the widget property BaseView.UpdateTheme sets.
/// </summary>
public enum UIItemType
{
    ESprite = 1,
    ELabel = 2,
    ELabelText = 3,
    EInputLabel = 4,
    EInputText = 5,
    EPopupListBg = 6,
    EPopupListHighLightBg = 7,
    EPopupListSelfText = 8,
}
