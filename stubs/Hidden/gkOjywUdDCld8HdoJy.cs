// Stand-in for the obfuscator's string decryptor gkOjywUdDCld8HdoJy.d6xh0WcIs42pHFar7A: the project's texts
// behind it are hidden and not decoded here, so every lookup answers an empty string.
namespace gkOjywUdDCld8HdoJy
{
    public static class d6xh0WcIs42pHFar7A
    {
        public static string iEH1HGJkUs(int id) { return ""; }
    }
}
