using System.Drawing;

namespace CoreUI {
    public partial class ARGB {
        /// <summary>不透明的颜色</summary>
        public ARGB(int r, int g, int b) : this(255, r, g, b) {
        }

        public ARGB(int a, int r, int g, int b) {
            this.a = a;
            this.r = r;
            this.g = g;
            this.b = b;
        }

        /// <summary>由 32 位 ARGB 值</summary>
        public ARGB(int argb) : this(Color.FromArgb(argb)) {
        }

        /// <summary>颜色 c 的 RGB，透明度 a</summary>
        public ARGB(int a, Color c) : this(a, c.R, c.G, c.B) {
        }
    }
}
