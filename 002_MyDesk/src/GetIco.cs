/*
 * Static helpers that read one icon from a file through the shell32 ExtractIconEx call, in large
 * or small size, returning null when there is none. All three public methods go through Extract,
 * using index 0 for a file's own first icon or a given index into shell32.dll.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MyDesk
{
    /// <summary>
    /// 读取文件图标
    /// </summary>
    public class GetIco
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, int nIcons);

        /// <summary>
        /// 文件的大图标,文件没有图标时返回 null
        /// </summary>
        public static Icon GetIconByFileName(string path)
        {
            return Extract(path, 0, true);
        }

        /// <summary>
        /// 文件的小图标(16像素),文件没有图标时返回 null
        /// </summary>
        public static Icon GetSmallIconByFileName(string path)
        {
            return Extract(path, 0, false);
        }

        /// <summary>
        /// shell32.dll 的第 index 个图标
        /// </summary>
        public static Icon GetShell32Ico(int index, bool large)
        {
            return Extract("shell32.dll", index, large);
        }

        private static Icon Extract(string file, int index, bool large)
        {
            IntPtr[] largeIco = new IntPtr[1];
            IntPtr[] smallIco = new IntPtr[1];
            // Only one icon is requested, with a slot in each array for its large and small
            // handle.
            ExtractIconEx(file, index, largeIco, smallIco, 1);
            IntPtr hIcon = large ? largeIco[0] : smallIco[0];
            // A zero handle means nothing was extracted, for example when the path or the index
            // has no icon.
            if (hIcon == IntPtr.Zero)
                return null;
            return Icon.FromHandle(hIcon);
        }
    }
}
