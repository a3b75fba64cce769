/*
 * Loads an icon bitmap from a path and can rewrite it in place as a black mask whose opacity
 * follows each pixel's darkness.
 */
using System.Drawing;

namespace CoreUI {
    public class Img {
        public string IcoPath;
        private Bitmap _img;
        public Bitmap img {
            get {
                return _img;
            }
        }
        public bool isClick;

        public Img() {
            _img = null;
            isClick = false;
        }

        public Img(string IcoPath) {
            this.IcoPath = IcoPath;
            _img = (Bitmap)SX.openImg(IcoPath);
        }

        /// <summary>
        /// Needs a loaded bitmap, since the parameterless constructor leaves it null.
        /// </summary>
        public void SetImgAlpha() {
            for (int x = 0; x < _img.Width; x++) {
                for (int y = 0; y < _img.Height; y++) {
                    Color clr = _img.GetPixel(x, y);
                    // Darker pixels get higher alpha: gray 128,128,128 averages 128, giving 127.
                    int c = (255 - ((clr.R + clr.G + clr.B) / 3));
                    // Pure black would come out fully opaque, but it is made transparent like
                    // white.
                    if (c == 255) {
                        c = 0;
                    }
                    Color _clr = Color.FromArgb(c, 0, 0, 0);
                    _img.SetPixel(x, y, _clr);
                }
            }
        }
    }
}
