/*
 * Builds a lowercase key from an enum's type name and member name; hud.crosshair, for example,
 * gives "hud_crosshair".
 */
using System;

public static class LocalizationUtils
{
    public static string KeyFromEnum(object enumValue)
    {
        Type enumType = enumValue.GetType();
        return string.Format("{0}_{1}", enumType.Name.ToLower(),
                                        Enum.GetName(enumType, enumValue).ToLower());
    }
}
