/*
 * Exercises the Res image helpers on small synthetic bitmaps. OnePixel builds a 10×10 ARGB bitmap
 * with one set pixel, so each test knows exactly which pixels are opaque. The tests cover
 * embedded-resource lookup and caching, a keyed bitmap store, alpha and colour transforms,
 * rotation, opaque-pixel scans, raw BitmapData copying, cloning, font listing, and screen capture
 * with a reversible frame.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;
using static HXVideoPlayer.Tests.TestHelper;

namespace HXVideoPlayer.Tests
{
    public class ResTests
    {
        /// <summary>
        /// The short resource name; the same bitmap is also reachable under the
        /// "HXVideoPlayer.Res." prefix.
        /// </summary>
        const string Background = "VideoPlayer.VideoPlayerBackground.png";

        static Bitmap OnePixel(int x, int y, Color color)
        {
            // A new 32bpp ARGB bitmap starts with every pixel at ARGB 0, i.e. fully transparent.
            Bitmap bitmap = new Bitmap(10, 10, PixelFormat.Format32bppArgb);
            bitmap.SetPixel(x, y, color);
            return bitmap;
        }

        [Fact]
        public void BitmapResource_ShortAndFullNames_Cache()
        {
            // Passing true returns the cached instance, so both name forms yield the same object,
            // while a call without the flag yields a fresh copy.
            Bitmap cached = Res.GetBitmapResource(Background, true);
            Assert.True(cached.Width >= 396 && cached.Height >= 35);
            Assert.Same(cached, Res.GetBitmapResource("HXVideoPlayer.Res." + Background, true));
            Assert.NotSame(cached, Res.GetBitmapResource(Background));
            // Missing and empty names give null instead of throwing.
            Assert.Null(Res.GetBitmapResource("VideoPlayer.Missing.png"));
            Assert.Null(Res.GetBitmapResource(""));
        }

        [Fact]
        public void BitmapLibrary_AddReplaceGetRemoveClear()
        {
            Bitmap first = new Bitmap(1, 1), second = new Bitmap(1, 1);
            Res.AddResourcesLibraryBitmap("key", first);
            // Adding an existing key replaces its bitmap, which is why "key" later returns second.
            Res.AddResourcesLibraryBitmap("key", second);
            Res.AddResourcesLibraryBitmap("", first);
            Assert.Same(second, Res.GetResourcesLibraryBitmap("key"));
            Res.RemoveResourcesLibraryBitmap("key");
            Assert.Null(Res.GetResourcesLibraryBitmap("key"));
            Res.AddResourcesLibraryBitmap("key", first);
            Res.ClearResourcesLibraryBitmaps();
            Assert.Null(Res.GetResourcesLibraryBitmap("key"));
        }

        [Fact]
        public void TranslucentAndInverseImages()
        {
            Bitmap source = OnePixel(0, 0, Color.FromArgb(200, 10, 20, 30));
            // Opacity outside 0..1 gives null.
            Assert.Null(Res.GetTranslucentImage(source, 1.5f));
            Assert.Null(Res.GetTranslucentImage(source, -0.1f));
            // Alpha 200 at 0.5 opacity gives about 100, so 99–101 allows for rounding; the colour
            // channels, compared with alpha masked off, are untouched.
            Color half = Res.GetTranslucentImage(source, 0.5f).GetPixel(0, 0);
            Assert.InRange(half.A, 99, 101);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb() & 0xFFFFFF, half.ToArgb() & 0xFFFFFF);

            Color inverse = Res.GetInverseImage(OnePixel(0, 0, Color.FromArgb(255, 10, 20, 30))).GetPixel(0, 0);
            Assert.Equal(255, inverse.A);
            Assert.True(inverse.R > 200 && inverse.G > 200 && inverse.B > 200);
            // Each channel becomes 255 minus itself, e.g. 200,100,0 → 55,155,255, with alpha kept
            // at 255.
            Assert.Equal(Color.FromArgb(255, 55, 155, 255), Res.GetInverseImage(OnePixel(0, 0, Color.FromArgb(255, 200, 100, 0))).GetPixel(0, 0));
        }

        [Fact]
        public void RotateBitmap_CanvasIsBoundingBox()
        {
            Bitmap source = new Bitmap(100, 50);
            // The canvas is the rotated bounding box: 100×50 at 90° becomes 50×100, -270° lands on
            // the same angle, and -360° is a full turn.
            Assert.Equal(new Size(50, 100), Res.RotateBitmap(source, 90).Size);
            Assert.Equal(new Size(50, 100), Res.RotateBitmap(source, -270).Size);
            Assert.Equal(new Size(100, 50), Res.RotateBitmap(source, -360).Size);
        }

        [Fact]
        public void ClearTranslucentPixels_ClampsAlpha()
        {
            Bitmap bitmap = OnePixel(0, 0, Color.FromArgb(254, 1, 2, 3));
            bitmap.SetPixel(1, 0, Color.FromArgb(200, 1, 2, 3));
            // A threshold of 300 is clamped to 255, so the pixel with alpha 254 falls below it and
            // is cleared.
            Res.ClearBitmapTranslucentPixel(bitmap, 300);
            Assert.Equal(0, bitmap.GetPixel(0, 0).A);

            bitmap.SetPixel(0, 0, Color.FromArgb(100, 1, 2, 3));
            bitmap.SetPixel(1, 0, Color.FromArgb(200, 1, 2, 3));
            // With true, alpha below 128 becomes 0 and the rest becomes 255: 100 → 0, 200 → 255.
            Res.ClearBitmapTranslucentPixel(bitmap, 128, true);
            Assert.Equal(0, bitmap.GetPixel(0, 0).A);
            Assert.Equal(Color.FromArgb(255, 1, 2, 3), bitmap.GetPixel(1, 0));

            // A negative threshold is clamped to 0, so no alpha lies below it and the opaque pixel
            // is kept.
            Res.ClearBitmapTranslucentPixel(bitmap, -5);
            Assert.Equal(255, bitmap.GetPixel(1, 0).A);
        }

        [Fact]
        public void OpaquePoints_HitTest_Path_Recolour()
        {
            Bitmap bitmap = OnePixel(7, 3, Color.FromArgb(255, 1, 2, 3));
            Assert.Equal(new[] { new Point(7, 3) }, Res.GetBitmapOpaquePoints(bitmap));
            // The rectangle covers x and y 0–4, which excludes (7,3).
            Assert.Empty(Res.GetBitmapOpaquePoints(bitmap, new Rectangle(0, 0, 5, 5)));
            // A rectangle wholly outside the 10×10 bitmap still returns the one opaque point, as a
            // whole-bitmap scan does.
            Assert.Single(Res.GetBitmapOpaquePoints(bitmap, new Rectangle(50, 50, 5, 5)));
            // This rectangle covers x 5–9 and y 0–4, which contains (7,3).
            Assert.True(Res.HitTestBitmapOpaquePoint(bitmap, new Rectangle(5, 0, 5, 5)));
            Assert.False(Res.HitTestBitmapOpaquePoint(bitmap, new Rectangle(0, 0, 5, 5)));
            // The path is built from opaque pixels, so its bounds are exactly the 1×1 square at
            // (7,3).
            Assert.Equal(new RectangleF(7, 3, 1, 1), Res.GetBitmapOpaqueGraphicsPath(bitmap).GetBounds());

            Res.ChangeBitmapColor(bitmap, Color.Red);
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(7, 3).ToArgb());
            // Recolouring changes only opaque pixels; transparent ones stay at ARGB 0.
            Assert.Equal(0, bitmap.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void AlphaChecks_AndCopyBitmapData()
        {
            Bitmap source = OnePixel(2, 2, Color.FromArgb(255, 9, 8, 7));
            Bitmap empty = new Bitmap(10, 10, PixelFormat.Format32bppArgb);
            Rectangle all = new Rectangle(0, 0, 10, 10);
            BitmapData sourceData = source.LockBits(all, ImageLockMode.ReadOnly, source.PixelFormat);
            BitmapData targetData = empty.LockBits(all, ImageLockMode.ReadWrite, empty.PixelFormat);
            // HasAlpha is true when some pixel carries alpha, and IsTransparent is true only when
            // every alpha is 0; null gives false.
            Assert.True(Res.BitmapHasAlpha(sourceData));
            Assert.False(Res.BitmapIsTransparent(sourceData));
            Assert.False(Res.BitmapHasAlpha(targetData));
            Assert.True(Res.BitmapIsTransparent(targetData));
            Assert.False(Res.BitmapIsTransparent(null));
            // The raw bytes are copied while both bitmaps are locked, and the change shows through
            // GetPixel once unlocked.
            Res.CopyBitmapData(sourceData, targetData);
            source.UnlockBits(sourceData);
            empty.UnlockBits(targetData);
            Assert.Equal(Color.FromArgb(255, 9, 8, 7), empty.GetPixel(2, 2));
        }

        [Fact]
        public void CloneAndReadImage_AreIndependentCopies()
        {
            Bitmap source = OnePixel(1, 1, Color.Blue);
            Bitmap clone = Res.CloneImage(source);
            source.SetPixel(1, 1, Color.Green);
            // The clone keeps blue after the source turns green, so no pixel memory is shared.
            Assert.Equal(Color.Blue.ToArgb(), clone.GetPixel(1, 1).ToArgb());

            string file = System.IO.Path.GetTempFileName();
            source.Save(file, ImageFormat.Png);
            Bitmap read = Res.ReadImageFromFile(file);
            System.IO.File.Delete(file);
            Assert.Equal(Color.Green.ToArgb(), read.GetPixel(1, 1).ToArgb());
            // Once the file is deleted, reading gives null instead of throwing.
            Assert.Null(Res.ReadImageFromFile(file));
        }

        [Fact]
        public void InstalledFontNames_LeaveOutLatinNames()
        {
            // Any name that starts with an ASCII letter counts as a Latin name and must not be
            // listed.
            Assert.DoesNotContain(Res.GetInstalledFontNameCollection(), name => char.IsLetter(name[0]) && name[0] < 128);
        }

        [Fact]
        public void ScreenCapture_AndReversibleFrame()
        {
            // A red borderless form at fixed bounds gives known screen pixels to capture.
            using (Form form = new Form { BackColor = Color.Red, FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 200, 200) })
            {
                form.Show();
                // 窗体映射到屏幕上并报告位置之后，才能在屏幕截图中看到它
                Rectangle frame = Rectangle.Empty;
                // Polls until the form is mapped; the 51×51 frame sits 20 pixels inside its client
                // area, so it is all red.
                Assert.True(WaitFor(() =>
                {
                    Rectangle screen = form.RectangleToScreen(form.ClientRectangle);
                    frame = new Rectangle(screen.X + 20, screen.Y + 20, 51, 51);
                    return Res.GetScreenBitmap(frame).GetPixel(0, 0).ToArgb() == Color.Red.ToArgb();
                }));
                // A whole-screen capture is indexed by screen coordinates, so the frame corner
                // must also be red there.
                Assert.Equal(Color.Red.ToArgb(), Res.GetScreenBitmap().GetPixel(frame.X, frame.Y).ToArgb());

                // The frame changes only its outline: the edge pixel differs while the centre
                // (25,25) stays red, and drawing it a second time restores the edge.
                Res.DrawReversibleFrame(frame, Color.Black);
                Bitmap drawn = Res.GetScreenBitmap(frame);
                Assert.NotEqual(Color.Red.ToArgb(), drawn.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), drawn.GetPixel(25, 25).ToArgb());
                Res.DrawReversibleFrame(frame, Color.Black);
                Assert.Equal(Color.Red.ToArgb(), Res.GetScreenBitmap(frame).GetPixel(0, 0).ToArgb());
            }
        }
    }
}
