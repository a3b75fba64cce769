using System.Drawing;

namespace CoreUI.Properties
{
    /// <summary>
    /// The part's resource images. The original art is missing: the images embedded here are blank placeholders
    /// (plain colour fills) from 002_CoreUI/res and 002_CoreUI/TablePageSkin/TabIco.
    /// </summary>
    internal static class Resources
    {
        static Bitmap Get(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("CoreUI.Properties." + name + ".png"))
            using (var img = Image.FromStream(stream))
                return new Bitmap(img);
        }

        internal static Bitmap grid_sel { get { return Get("grid_sel"); } }
        internal static Bitmap grid_en { get { return Get("grid_en"); } }
        internal static Bitmap tbFire { get { return Get("tbFire"); } }
        // the help button's normal and hover images
        internal static Bitmap _help() { return Get("help"); }
        internal static Bitmap _help_hover() { return Get("help_hover"); }

        internal static Bitmap _TabBack() { return Get("TabBack"); }
        internal static Bitmap _lab_light() { return Get("lab_light"); }
        internal static Bitmap _lab_dark() { return Get("lab_dark"); }
        internal static Bitmap _Select_TabBack() { return Get("Select_TabBack"); }
        internal static Bitmap _Select_lab_light() { return Get("Select_lab_light"); }
        internal static Bitmap _Select_lab_dark() { return Get("Select_lab_dark"); }
        internal static Bitmap _OpenWM() { return Get("OpenWM"); }
        internal static Bitmap _CloseTxt() { return Get("CloseTxt"); }
        internal static Bitmap _Close() { return Get("Close"); }
        internal static Bitmap _CloseUp() { return Get("CloseUp"); }
        internal static Bitmap _ReduceWM() { return Get("ReduceWM"); }
        internal static Bitmap _MaxWM() { return Get("MaxWM"); }
        internal static Bitmap _AddTable() { return Get("AddTable"); }
    }
}
