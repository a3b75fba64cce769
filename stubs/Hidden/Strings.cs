// Stand-in for the obfuscator's string decryptor Localization.Strings: the project's texts behind it are hidden
// and not decoded here, so every lookup answers an empty string.
namespace Localization
{
    public static class Strings
    {
        public static string RyCa95T37(int id) { return ""; }
    }
}
