/*
 * Returns an empty string for every message key passed to GetString.
 */
namespace ActiproSoftware.Windows.ProductSamples.SyntaxEditorSamples.Demo.SdiEditor
{
    public static class SR
    {
        public static string GetString(string msg)
        {
            return "";
        }
    }
}
