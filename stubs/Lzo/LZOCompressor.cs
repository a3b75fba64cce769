// Stand-in for Simplicit.Net.Lzo's LZOCompressor, which can't be had here: it hands on to Debian's liblzo2
// (apt liblzo2-2). A compressed block is the original length (4 bytes, little-endian) followed by the LZO1X-1 data.
using System;
using System.Runtime.InteropServices;

namespace Simplicit.Net.Lzo
{
    public class LZOCompressor
    {
        const string Lib = "liblzo2.so.2";
        // LZO1X_1_MEM_COMPRESS: 16384 dictionary entries of one pointer each.
        static readonly int WorkMemSize = 16384 * IntPtr.Size;

        [DllImport(Lib)]
        static extern int lzo1x_1_compress(byte[] src, UIntPtr srcLen, byte[] dst, ref UIntPtr dstLen, byte[] wrkmem);

        [DllImport(Lib)]
        static extern int lzo1x_decompress_safe(byte[] src, UIntPtr srcLen, byte[] dst, ref UIntPtr dstLen, IntPtr wrkmem);

        public byte[] Compress(byte[] src)
        {
            // LZO's worst case grows the data by len/16 + 64 + 3 bytes.
            byte[] dst = new byte[src.Length + src.Length / 16 + 64 + 3];
            UIntPtr outLen = UIntPtr.Zero;
            int r = lzo1x_1_compress(src, (UIntPtr)src.Length, dst, ref outLen, new byte[WorkMemSize]);
            if (r != 0)
                throw new Exception("LZO compress failed: " + r);
            byte[] ret = new byte[(int)outLen + 4];
            BitConverter.GetBytes(src.Length).CopyTo(ret, 0);
            Array.Copy(dst, 0, ret, 4, (int)outLen);
            return ret;
        }

        public byte[] Decompress(byte[] src)
        {
            byte[] dst = new byte[BitConverter.ToInt32(src, 0)];
            byte[] data = new byte[src.Length - 4];
            Array.Copy(src, 4, data, 0, data.Length);
            UIntPtr outLen = (UIntPtr)dst.Length;
            int r = lzo1x_decompress_safe(data, (UIntPtr)data.Length, dst, ref outLen, IntPtr.Zero);
            if (r != 0 || (int)outLen != dst.Length)
                throw new Exception("LZO decompress failed: " + r);
            return dst;
        }
    }
}
