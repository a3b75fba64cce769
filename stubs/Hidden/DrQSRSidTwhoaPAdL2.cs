// Stand-in for the obfuscator's string decryptor DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG: the project's texts
// behind it are hidden and not decoded here, so every lookup answers an empty string.
namespace DrQSRSidTwhoaPAdL2
{
    public static class dc2pg0DK262bu84VkG
    {
        public static string RTxqLTl9MF(int id) { return ""; }
    }
}
