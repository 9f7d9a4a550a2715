// A stand-in for the program's hidden string table, which is not in these sources. It knows no id and
// answers null; it decodes nothing and holds no text in place of the hidden strings.
internal static class ResourceLookup
{
    public static string GetString(int id)
    {
        return null;
    }
}
