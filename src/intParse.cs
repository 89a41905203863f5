/// <summary>
/// Parses decimal digits with an optional leading '-', without culture or validation.
/// </summary>
public static class intParse
{
    public static int ParseFast(string value)
    {
        bool negative = value.Length > 0 && value[0] == '-';
        int result = 0;
        for (int i = negative ? 1 : 0; i < value.Length; i++)
        {
            result = result * 10 + (value[i] - '0');
        }
        return negative ? -result : result;
    }
}
