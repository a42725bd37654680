/*
 * Shapes a form or button to a bitmap. The control is resized to the image, the image becomes its
 * background, and its window region is cut down to the image's non-background pixels, so nothing
 * outside them is drawn or clicked. CreateControlRegion does this setup and calls
 * CalculateControlGraphicsPath, which turns the pixels into a path of one-pixel-high strips.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MyDesk
{
    public class BitmapRegion
    {
        public BitmapRegion()
        {

        }

        /// <summary>
        /// 为一个控件(窗体或者按钮)用一个图像作为背景图.内部也会根据这个图像设置这个控件的实际大小。
        /// 图像左上角像素的颜色被视为透明背景色。
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="bitmap">背景图</param>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            if (control == null || bitmap == null)
                return;

            // Resizing happens for every control type, but only a Form or a Button gets a
            // background image and a region below.
            control.Width = bitmap.Width;
            control.Height = bitmap.Height;

            if (control is Form)
            {
                Form form = (Form)control;
                form.Width = control.Width;
                form.Height = control.Height;
                // With no border, the window origin is the image origin, so a region computed in
                // image pixels lines up with the picture.
                form.FormBorderStyle = FormBorderStyle.None;
                form.BackgroundImage = bitmap;

                using (GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap))
                    form.Region = new Region(graphicsPath);

            }
            else if (control is Button)
            {
                Button btn = (Button)control;
                btn.Text = "";
                btn.Cursor = Cursors.Hand;
                btn.BackgroundImage = bitmap;

                using (GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap))
                    btn.Region = new Region(graphicsPath);
            }
        }


        /// <summary>
        /// 计算控件的区域
        /// </summary>
        /// <param name="bitmap">图像</param>
        /// <returns>路径</returns>
        private static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
        {
            GraphicsPath graphicsPath = new GraphicsPath();

            //如果RGB的值相同, 我们将其视为同一种颜色
            Color colorTemp = bitmap.GetPixel(0, 0);

            int iXBegin = 0;

            for (int iY = 0; iY < bitmap.Height; iY++)
            {
                iXBegin = 0;
                for (int iX = 0; iX < bitmap.Width; iX++)
                {
                    // In each row, every run of pixels that differ from the corner colour (alpha
                    // included) becomes one rectangle. For a 5-pixel row
                    // background,A,A,background,A: at iX=1 the inner loop stops at 3 and adds
                    // (1,y,2,1); iX becomes 3, the outer ++ moves it to 4, and the run from 4 to
                    // the row end adds (4,y,1,1).
                    if (bitmap.GetPixel(iX, iY) != colorTemp)
                    {
                        iXBegin = iX;
                        int iXEnd = iX;
                        for (iXEnd = iXBegin; iXEnd < bitmap.Width; ++iXEnd)
                        {
                            if (bitmap.GetPixel(iXEnd, iY) == colorTemp)
                            {
                                break;
                            }
                        }
                        graphicsPath.AddRectangle(new Rectangle(iXBegin, iY, iXEnd - iXBegin, 1));
                        // iXEnd is either a background pixel or the row end, so letting the loop's
                        // ++ skip it loses no part of any run.
                        iX = iXEnd;
                    }
                }
            }
            return graphicsPath;
        }
    }
}
