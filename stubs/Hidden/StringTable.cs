// Stand-in for the obfuscator's string decryptor StringTable: the project's texts behind it are hidden and not
// decoded here, so every lookup answers an empty string.
public static class StringTable
{
    public static string Get(int id) { return ""; }

    public static class LookupTable
    {
        public static string GetString(int id) { return ""; }
    }
}
