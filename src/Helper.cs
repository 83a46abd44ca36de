/*
 * Gives a WinForms control a rounded-rectangle shape by approximating each corner with a quarter
 * circle of sampled points, joining them into one polygon and assigning that polygon as the
 * control's Region. GetPointY supplies the height of each sample on the circle through the
 * Pythagorean relation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Cryptography;


namespace HXVideoPlayer
{
    public class Helper
    {
         /// <summary>
        /// 绘制圆角框体
        /// </summary>
        /// <param name="control">控件本身</param>
        /// <param name="radius">圆角顺序(左上、右上、左下、右下)</param>
        /// <param name="accuracy">精度</param>
        public static void CreateRoundRectControl(Control control, int[] radius, int accuracy)
        {
 
            // A missing, wrongly sized or negative radius array leaves the control's current
            // Region untouched.
            if (radius == null || radius.Length != 4 || radius[0] < 0 || radius[1] < 0 || radius[2] < 0
                || radius[3] < 0)
                return;
            //源控件的长度和宽度
            List<PointF> pointfs = new List<PointF>();
            // Size is read once here, so the shape fits the control's size at call time and has to
            // be rebuilt after a resize.
            int width = control.Width;
            int height = control.Height;
            // Accuracy values of 9 or less, including zero and negatives, become 10, so each
            // corner gets at least 11 points.
            if (accuracy <= 9)
                accuracy = 10;
            float accuracyPerValue = 1 / (float)accuracy;
            //左上角
            for (int i = 0; i <= accuracy; i++)
            {
                //x坐标                   
                float pointX = radius[0] * i * accuracyPerValue;
                //勾股定理得到y坐标
                float pointY = radius[0] - GetPointY(radius[0], radius[0] - radius[0] * i * accuracyPerValue);
                // Points run from the left edge up to the top edge; with radius 10 and accuracy
                // 10, i=0 gives (0,10) and i=10 gives (10,0).
                pointfs.Add(new PointF(pointX, pointY));
            }
            //右上角
            for (int i = 0; i <= accuracy; i++)
            {
                // Indices 1, 2 and 3 are used as top-right, bottom-right and bottom-left, and the
                // two bottom loops count down so the whole outline is traced clockwise.
                float pointX = width - radius[1] + radius[1] * i * accuracyPerValue;
                float pointY = radius[1] - GetPointY(radius[1], radius[1] * i * accuracyPerValue);
                pointfs.Add(new PointF(pointX, pointY));
            }
            //右下角
            for (int i = accuracy; i >= 0; i--)
            {
                float pointX = width - radius[2] + radius[2] * i * accuracyPerValue;
                float pointY = height - radius[2] + GetPointY(radius[2], radius[2] * i * accuracyPerValue);
                pointfs.Add(new PointF(pointX, pointY));
            }
            //左下角
            for (int i = accuracy; i >= 0; i--)
            {
                float pointX = radius[3] * i * accuracyPerValue;
                float pointY = height - radius[3] + GetPointY(radius[3], radius[3] - radius[3] * i * accuracyPerValue);
                pointfs.Add(new PointF(pointX, pointY));
            }
            //获得区域，然后赋控件以Region
            PointF[] pointfsArray = pointfs.ToArray();
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddPolygon(pointfsArray);
            // The old Region is kept until the new one is assigned, then disposed so repeated
            // calls do not leave old regions behind.
            Region oldRegion = control.Region;
            control.Region = new Region(graphicsPath);
            graphicsPath.Dispose();
            //释放被替换的旧区域
            if (oldRegion != null)
            {
                oldRegion.Dispose();
            }
        } 
 
        /// <summary>
        /// 根据园半径和半径长度求对应的y坐标
        /// </summary>
        /// <param name="radius">半径</param>
        /// <param name="length">长度</param>
        /// <returns></returns>
        private static float GetPointY(float radius, float length)
        {
            //勾股定理
            float y = (float)(Math.Sqrt((radius * radius) - (length * length)));
            // Returns sqrt(radius² − length²); the callers keep length between 0 and radius, e.g.
            // radius 10 and length 6 give 8.
            return y;
        }
 
    }
}
