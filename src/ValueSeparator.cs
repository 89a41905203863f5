using System.Globalization;

/// <summary>
/// Groups a number's thousands with a space: "15000" gives "15 000".
/// </summary>
public static class ValueSeparator
{
    private static readonly NumberFormatInfo format = new NumberFormatInfo { NumberGroupSeparator = " " };

    public static string getSeparatedValue(string value)
    {
        return intParse.ParseFast(value).ToString("#,0", format);
    }
}
