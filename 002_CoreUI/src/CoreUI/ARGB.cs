/*
 * Holds a colour as four public int channels (alpha, red, green, blue) and caches a System.Drawing
 * Color, Pen and Brush built from them. The channel adders reject any result outside 0–255 and
 * otherwise rebuild all three cached objects through UpObj. GetPen and GetBrush build an object
 * only while its cache is empty. Static state holds five preset instances in cols and a cursor
 * that GetARGB walks round-robin, and GetMove produces an alpha fade sequence for a colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace CoreUI {
    [Serializable]
    public partial class ARGB {
        public int a;
        public int r;
        public int g;
        public int b;
        private Color _color;
        /// <summary>
        /// Stays null until UpObj or the first GetPen/GetBrush call, and is not refreshed when the
        /// public channel fields are written directly.
        /// </summary>
        private Pen _pen;
        private Brush _brush;

        public static ARGB 黑;

        public static ARGB 白;

        public static ARGB 红;

        public static ARGB 绿;

        public static ARGB 蓝;

        public static ARGB[] cols;

        /// <summary>
        /// Position of the next cols entry handed out by GetARGB; it wraps back to 0 after the last
        /// entry.
        /// </summary>
        private static int index;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ARGB> GetMove(Color col, int p = 3) {
            List<ARGB> steps = new List<ARGB>();
            // With p = 3 the step is 85, so the list holds alphas 255, 170, 85 and 0, which is p +
            // 1 entries. When p is 0 or less the loop never runs and only the opaque entry is
            // returned.
            double alphaStep = 255.0 / (double)p;
            steps.Add(new ARGB(255, col.R, col.G, col.B));
            for (int i = 1; i <= p; i++) {
                if (i != p) {
                    double alpha = (double)(p - i) * alphaStep;
                    steps.Add(new ARGB((int)alpha, col.R, col.G, col.B));
                } else {
                    // The final step passes the Color itself with alpha 0 instead of computing an
                    // alpha.
                    steps.Add(new ARGB(0, col));
                }
            }

            return steps;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            return string.Format(DrQSRSidTwhoaPAdL2.dc2pg0DK262bu84VkG.RTxqLTl9MF(208), a, r, g, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsInRange(int c) {
            // The range is inclusive, so 0 and 255 are both accepted.
            if (c >= 0 && c <= 255) {
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpObj() {
            _color = ToColor(a, r, g, b);
            _pen = new Pen(_color);

            // The brush is taken from the new Pen's Brush property, not built separately as in
            // GetBrush.
            _brush = (Brush)BrushOf(_pen);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool addA(int s) {
            // The sum is checked before anything is written, so a rejected call leaves the channel
            // and caches untouched. For example, a = 250 with s = 10 gives 260 and returns false.
            if (!IsInRange(s + a)) {
                return false;
            }

            a += s;
            UpObj();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool addR(int s) {
            if (!IsInRange(s + r)) {
                return false;
            }

            r += s;
            UpObj();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool addG(int s) {
            if (!IsInRange(s + g)) {
                return false;
            }

            g += s;
            UpObj();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool addB(int s) {
            if (!IsInRange(s + b)) {
                return false;
            }

            b += s;
            UpObj();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool addARGB(int s) {
            if (!IsInRange(s + b)) {
                return false;
            }

            b += s;
            UpObj();
            return true;
        }

        public Pen Pen {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return GetPen();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pen GetPen() {
            // Built only while empty, so a Pen created earlier keeps its old colour until UpObj
            // replaces it.
            if (_pen == null) {
                _pen = new Pen(GetColor());
            }

            return _pen;
        }

        public Brush Brush {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return GetBrush();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Brush GetBrush() {
            if (_brush == null) {
                _brush = new SolidBrush(GetColor());
            }

            return _brush;
        }

        public Color Color {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return GetColor();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color GetColor() {
            // Only an alpha above 255 is clamped. Other out-of-range values reach Color.FromArgb,
            // which throws ArgumentException.
            if (a > 255) {
                a = 255;
            }

            // The Color is rebuilt from the fields on every call rather than read from the cache.
            _color = ToColor(a, r, g, b);
            return _color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ARGB() {
            InitRuntime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ARGB SetApple(int apple) {
            // Returns a new instance with the given alpha and this colour's channels, leaving this
            // one unchanged.
            var n = new ARGB(apple, this.Color);
            return n;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ARGB(string col) {
            InitRuntime();
            // Any alpha in the parsed colour is ignored, because alpha is forced to 255 below.
            Color r = ParseHtml(col);
            this.r = r.R;
            g = r.G;
            b = r.B;
            a = 255;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ARGB(Color c) {
            InitRuntime();
            r = c.R;
            g = c.G;
            b = c.B;
            a = c.A;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ARGB GetARGB() {
            // Starting from index 0, five calls return cols[0] to cols[4] and the sixth call
            // returns cols[0] again.
            ARGB result = cols[index];
            index++;
            if (index >= cols.Length) {
                index = 0;
            }

            return result;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Color ToColor(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(alpha, red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static object BrushOf(object pen)
		{
			return ((Pen)pen).Brush;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InitRuntime()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Color ParseHtml(object html)
		{
			return ColorTranslator.FromHtml((string)html);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InitModule()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ARGB()
		{
			InitModule();
			InitRuntime();
			// Runs once, before the first use of the type, so the presets and cols exist before
			// GetARGB can read them.
			黑 = new ARGB(0, 0, 0);
			白 = new ARGB(255, 255, 255);
			红 = new ARGB(255, 0, 0);
			绿 = new ARGB(0, 255, 0);
			蓝 = new ARGB(0, 0, 255);
			cols = new ARGB[5]
			{
				new ARGB(0, 0, 0),
				new ARGB(255, 255, 255),
                new ARGB(255, 0, 0),
                new ARGB(0, 255, 0),
                new ARGB(0, 0, 255)
			};
			index = 0;
		}
	}
}
