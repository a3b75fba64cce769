// Stand-in for CoreUI.TableDraw.StaticHelper, the obfuscator's holder of string fragments for TableDrw's demo table:
// the texts are hidden and not decoded here, so every fragment is an empty string.
namespace CoreUI.TableDraw
{
    public static class StaticHelper
    {
        public static string 转 = "";
        public static string 换器 = "";
        public static string 版 = "";
        public static string 签股股结签期 = "";
    }
}
