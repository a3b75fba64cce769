// Stand-in for the obfuscator's string decryptor J378T0psKJNmEbmlIV.JN73ZXqd1vm7VqZcGc: the project's texts behind it
// (TableOp's create, copy and drop table statements) are hidden and not decoded here, so every lookup answers "".
namespace J378T0psKJNmEbmlIV
{
    public static class JN73ZXqd1vm7VqZcGc
    {
        public static string Q9h1tHGHdx(int id) { return ""; }
    }
}
