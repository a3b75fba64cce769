// Stand-in for the obfuscator's string decryptor Bs6CtcOBYGKtbd (SkyCodeControl's texts): the texts behind it are
// hidden and not decoded here, so every lookup answers an empty string.
public static class Bs6CtcOBYGKtbd
{
    public static string jPfAcaeRaf(int id) { return ""; }
}
