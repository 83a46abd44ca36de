/*
 * Loads bitmaps embedded in the assembly under the "HXVideoPlayer.Res." prefix, with an optional
 * cache, and keeps a separate keyed library of bitmaps that callers register themselves. It also
 * offers pixel-level helpers for GDI+ bitmaps: alpha tests, opaque-pixel lists and paths,
 * recolouring, translucency, inversion, cloning and rotation. Further helpers capture the screen
 * and draw XOR dotted frames. Most raw-pixel helpers lock the bits, copy them into a managed byte
 * array, read alpha as the fourth byte of each 32-bit pixel, then unlock. Helpers that build a new
 * image return a bitmap the caller owns, while the in-place ones change the bitmap passed in.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
namespace HXVideoPlayer
{
	/// <summary>
	/// All state is static: the assembly reference and two dictionaries, created once by the static
	/// constructor before any member runs.
	/// </summary>
	public static class Res
	{
		/// <summary>
		/// Used by GetScreenBitmap to copy desktop pixels into a bitmap's device context.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
		/// <summary>
		/// Supplies the window handle whose Graphics stands for the whole screen in
		/// GetScreenBitmap.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetDesktopWindow();
		[DllImport("user32.dll")]
		public static extern IntPtr LoadCursorFromFile(string file);
		static Res()
		{
			Res.CurrentAssembly = Assembly.GetExecutingAssembly();
			Res.images = new Dictionary<string, Bitmap>();
			Res.ResourcesBitmaps = new Dictionary<string, Bitmap>();
		}
		/// <summary>
		/// Disposes every registered bitmap before emptying the library, so callers must not keep
		/// using bitmaps they added; a failing Dispose is ignored so the rest are still released.
		/// </summary>
		public static void ClearResourcesLibraryBitmaps()
		{
			if (Res.ResourcesBitmaps.Count > 0)
			{
				foreach (KeyValuePair<string, Bitmap> keyValuePair in Res.ResourcesBitmaps)
				{
					try
					{
						keyValuePair.Value.Dispose();
					}
					catch
					{
					}
				}
				Res.ResourcesBitmaps.Clear();
			}
		}
		/// <summary>
		/// A null image or an empty key is ignored; an existing key is overwritten without
		/// disposing the bitmap it held.
		/// </summary>
		public static void AddResourcesLibraryBitmap(string imageKey, Bitmap image)
		{
			if (image != null && !string.IsNullOrEmpty(imageKey))
			{
				if (!Res.ResourcesBitmaps.ContainsKey(imageKey))
				{
					Res.ResourcesBitmaps.Add(imageKey, image);
				}
				else
				{
					Res.ResourcesBitmaps[imageKey] = image;
				}
			}
		}
		/// <summary>
		/// Only drops the entry and does not dispose the bitmap; a null key makes Dictionary.Remove
		/// throw.
		/// </summary>
		public static void RemoveResourcesLibraryBitmap(string imageKey)
		{
			Res.ResourcesBitmaps.Remove(imageKey);
		}
		/// <summary>
		/// Returns null for an empty key or a key that was never added; otherwise returns the
		/// registered instance itself, not a copy.
		/// </summary>
		public static Bitmap GetResourcesLibraryBitmap(string imageKey)
		{
			if (!string.IsNullOrEmpty(imageKey))
			{
				Bitmap result = null;
				if (Res.ResourcesBitmaps.TryGetValue(imageKey, out result))
				{
					return result;
				}
			}
			return null;
		}
		public static Bitmap GetBitmapResource(string resourceName)
		{
			return Res.GetBitmapResource(resourceName, false);
		}
		/// <summary>
		/// With useCache the bitmap is shared through the images dictionary, so callers must not
		/// dispose it; without it every call decodes a fresh bitmap and leaves the cache untouched,
		/// even if an entry exists.
		/// </summary>
		public static Bitmap GetBitmapResource(string resourceName, bool useCache)
		{
			Bitmap result;
			if (!string.IsNullOrEmpty(resourceName))
			{
				// Short names are qualified, e.g. "play.png" becomes "HXVideoPlayer.Res.play.png";
				// already qualified names pass through unchanged, so the cache key is always the
				// full name.
				if (!resourceName.StartsWith("HXVideoPlayer.Res."))
				{
					resourceName = string.Format("HXVideoPlayer.Res.{0}", resourceName);
				}
				if (useCache && Res.images.ContainsKey(resourceName))
				{
					result = Res.images[resourceName];
				}
				else
				{
					try
					{
						// A missing resource gives a null stream, FromStream then throws, and the
						// catch turns that into a null result. The stream stays open, as GDI+
						// needs it for the bitmap's lifetime.
						Stream manifestResourceStream = Res.CurrentAssembly.GetManifestResourceStream(resourceName);
						Bitmap bitmap = Bitmap.FromStream(manifestResourceStream) as Bitmap;
						if (useCache)
						{
							Res.images[resourceName] = bitmap;
						}
						result = bitmap;
					}
					catch
					{
						result = null;
					}
				}
			}
			else
			{
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Uses fuchsia as the colour key; any image that is not a Bitmap is left as it is.
		/// </summary>
		public static void MakeTransparent(Image image)
		{
			Bitmap bitmap = image as Bitmap;
			if (bitmap != null)
			{
				bitmap.MakeTransparent(Color.Fuchsia);
			}
		}
		/// <summary>
		/// The default threshold 255 makes every pixel that is not fully opaque transparent.
		/// </summary>
		public static void ClearBitmapTranslucentPixel(Bitmap bitmap)
		{
			Res.ClearBitmapTranslucentPixel(bitmap, 255, false);
		}
		public static void ClearBitmapTranslucentPixel(Bitmap bitmap, int clearAlpha)
		{
			Res.ClearBitmapTranslucentPixel(bitmap, clearAlpha, false);
		}
		/// <summary>
		/// clearAlpha is clamped to 0..255. With 128, a pixel of alpha 100 becomes transparent; one
		/// of alpha 200 stays, or becomes alpha 255 with its RGB kept when fillAlpha is true.
		/// GetPixel and SetPixel work per pixel, so cost grows with pixel count.
		/// </summary>
		public static void ClearBitmapTranslucentPixel(Bitmap bitmap, int clearAlpha, bool fillAlpha)
		{
			if (clearAlpha < 0)
			{
				clearAlpha = 0;
			}
			else
			{
				if (clearAlpha > 255)
				{
					clearAlpha = 255;
				}
			}
			if (bitmap != null)
			{
				for (int i = 0; i < bitmap.Height; i++)
				{
					for (int j = 0; j < bitmap.Width; j++)
					{
						Color pixel = bitmap.GetPixel(j, i);
						if (pixel.A < clearAlpha)
						{
							bitmap.SetPixel(j, i, Color.Transparent);
						}
						else
						{
							if (fillAlpha && pixel.A != 255)
							{
								bitmap.SetPixel(j, i, Color.FromArgb(255, pixel));
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns null for a null source or an opacity outside 0..1; otherwise a new 32bpp ARGB
		/// bitmap owned by the caller.
		/// </summary>
		public static Bitmap GetTranslucentImage(Bitmap srcImage, float opacity)
		{
			Bitmap result;
			if (srcImage != null && opacity >= 0f && opacity <= 1f)
			{
				// Only the alpha diagonal is changed, so each pixel's alpha is multiplied by
				// opacity: alpha 200 at 0.5 becomes 100, and colour stays as it was.
				float[][] newColorMatrix = new float[][]
				{
					new float[]
					{
						1f,
						0f,
						0f,
						0f,
						0f
					},
					new float[]
					{
						0f,
						1f,
						0f,
						0f,
						0f
					},
					new float[]
					{
						0f,
						0f,
						1f,
						0f,
						0f
					},
					new float[]
					{
						0f,
						0f,
						0f,
						opacity,
						0f
					},
					new float[]
					{
						0f,
						0f,
						0f,
						0f,
						1f
					}
				};
				ColorMatrix colorMatrix = new ColorMatrix(newColorMatrix);
				ImageAttributes imageAttributes = new ImageAttributes();
				imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
				int width = srcImage.Width;
				int height = srcImage.Height;
				Bitmap bitmap = new Bitmap(width, height);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.DrawImage(srcImage, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel, imageAttributes);
				}
				imageAttributes.Dispose();
				result = bitmap;
			}
			else
			{
				result = null;
			}
			return result;
		}
		public static GraphicsPath GetBitmapOpaqueGraphicsPath(Bitmap bitmap)
		{
			return Res.GetBitmapOpaqueGraphicsPath(bitmap, 1);
		}
		/// <summary>
		/// Adds one 1×1 rectangle for each pixel whose alpha reaches the threshold. The threshold
		/// is clamped to 1..255, so fully transparent pixels are never included, and 1 means any
		/// visible pixel. Only 32-bit formats add pixels; others give an empty path. The caller
		/// owns the path.
		/// </summary>
		public static GraphicsPath GetBitmapOpaqueGraphicsPath(Bitmap bitmap, int alpha)
		{
			GraphicsPath result;
			if (bitmap != null)
			{
				alpha = Math.Min(255, Math.Max(1, alpha));
				int width = bitmap.Width;
				int height = bitmap.Height;
				Rectangle bounds = new Rectangle(0, 0, width, height);
				BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, bitmap.PixelFormat);
				IntPtr scan = bitmapData.Scan0;
				int length = Math.Abs(bitmapData.Stride) * height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				int pixelFormatSize = Image.GetPixelFormatSize(bitmapData.PixelFormat);
				GraphicsPath graphicsPath = new GraphicsPath();
				for (int i = 0; i < height; i++)
				{
					for (int j = 0; j < width; j++)
					{
						// Byte index of pixel (j, i) in the copied buffer; for 32 bpp that is
						// (i*width+j)*4, and the alpha byte sits at +3 after blue, green and red.
						int offset = (i * width + j) * pixelFormatSize / 8;
						if (pixelFormatSize == 32)
						{
							int pixelAlpha = bytes[offset + 3];
							if (pixelAlpha >= alpha)
							{
								graphicsPath.AddRectangle(new Rectangle(j, i, 1, 1));
							}
						}
					}
				}
				bitmap.UnlockBits(bitmapData);
				result = graphicsPath;
			}
			else
			{
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Expects bits already locked by the caller. It returns true on the first pixel with
		/// non-zero alpha and false for null data or any format other than the two 32-bit ones.
		/// </summary>
		public static bool BitmapHasAlpha(BitmapData bmpData)
		{
			bool result;
			if (bmpData == null || (bmpData.PixelFormat != PixelFormat.Format32bppArgb && bmpData.PixelFormat != PixelFormat.Format32bppRgb))
			{
				result = false;
			}
			else
			{
				int width = bmpData.Width;
				int height = bmpData.Height;
				IntPtr scan = bmpData.Scan0;
				int length = Math.Abs(bmpData.Stride) * height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				for (int i = 0; i < height; i++)
				{
					for (int j = 0; j < width; j++)
					{
						int offset = (i * width + j) * 4;
						int pixelAlpha = bytes[offset + 3];
						if (pixelAlpha != 0)
						{
							return true;
						}
					}
				}
				result = false;
			}
			return result;
		}
		/// <summary>
		/// The converse of BitmapHasAlpha: true only when every pixel's alpha byte is zero, and
		/// false for null data or unsupported formats.
		/// </summary>
		public static bool BitmapIsTransparent(BitmapData bmpData)
		{
			bool result;
			if (bmpData == null || (bmpData.PixelFormat != PixelFormat.Format32bppArgb && bmpData.PixelFormat != PixelFormat.Format32bppRgb))
			{
				result = false;
			}
			else
			{
				int width = bmpData.Width;
				int height = bmpData.Height;
				IntPtr scan = bmpData.Scan0;
				int length = Math.Abs(bmpData.Stride) * height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				for (int i = 0; i < height; i++)
				{
					for (int j = 0; j < width; j++)
					{
						int offset = (i * width + j) * 4;
						int pixelAlpha = bytes[offset + 3];
						if (pixelAlpha != 0)
						{
							result = false;
							return result;
						}
					}
				}
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Both BitmapData objects must be locked. Each of targetData.Height rows copies
		/// Math.Abs(targetData.Stride) bytes, and each side advances by its own stride, so source
		/// rows must be at least that long.
		/// </summary>
		public static void CopyBitmapData(BitmapData sourceData, BitmapData targetData)
		{
			int sourceOffset = 0;
			int targetOffset = 0;
			for (int i = 0; i < targetData.Height; i++)
			{
				IntPtr source;
				IntPtr target;
				// The address is widened to 64 bits in a 64-bit process, since ToInt32 cannot hold
				// such a pointer.
				if (IntPtr.Size == 4)
				{
					source = new IntPtr(sourceData.Scan0.ToInt32() + sourceOffset);
					target = new IntPtr(targetData.Scan0.ToInt32() + targetOffset);
				}
				else
				{
					source = new IntPtr(sourceData.Scan0.ToInt64() + sourceOffset);
					target = new IntPtr(targetData.Scan0.ToInt64() + targetOffset);
				}
				Win32.CopyMemory(target, source, Math.Abs(targetData.Stride));
				sourceOffset += sourceData.Stride;
				targetOffset += targetData.Stride;
			}
		}
		/// <summary>
		/// Collects coordinates of pixels with non-zero alpha inside rect, clipped to the bitmap.
		/// An empty rect, or one lying wholly outside, falls back to the whole bitmap. Non-32-bit
		/// formats yield an empty list, and a null bitmap yields null.
		/// </summary>
		public static List<Point> GetBitmapOpaquePoints(Bitmap bitmap, Rectangle rect)
		{
			List<Point> result;
			if (bitmap != null)
			{
				int width = bitmap.Width;
				int height = bitmap.Height;
				Rectangle rectangle = new Rectangle(0, 0, width, height);
				if (!rect.IsEmpty)
				{
					rect = Rectangle.Intersect(rectangle, rect);
					if (rect.IsEmpty)
					{
						rect = rectangle;
					}
				}
				else
				{
					rect = rectangle;
				}
				BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, bitmap.PixelFormat);
				IntPtr scan = bitmapData.Scan0;
				int length = Math.Abs(bitmapData.Stride) * height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				int pixelFormatSize = Image.GetPixelFormatSize(bitmapData.PixelFormat);
				List<Point> list = new List<Point>();
				for (int i = rect.Y; i < rect.Bottom; i++)
				{
					for (int j = rect.X; j < rect.Right; j++)
					{
						int offset = (i * width + j) * pixelFormatSize / 8;
						if (pixelFormatSize == 32)
						{
							int pixelAlpha = bytes[offset + 3];
							if (pixelAlpha != 0)
							{
								list.Add(new Point(j, i));
							}
						}
					}
				}
				bitmap.UnlockBits(bitmapData);
				result = list;
			}
			else
			{
				result = null;
			}
			return result;
		}
		public static List<Point> GetBitmapOpaquePoints(Bitmap bitmap)
		{
			return Res.GetBitmapOpaquePoints(bitmap, Rectangle.Empty);
		}
		/// <summary>
		/// Reports whether any pixel with non-zero alpha lies in rect, which is clipped and falls
		/// back to the whole bitmap as in GetBitmapOpaquePoints. Five random samples are tried
		/// first so a mostly opaque area is answered quickly; only if they all miss does it scan
		/// every pixel.
		/// </summary>
		public static bool HitTestBitmapOpaquePoint(Bitmap bitmap, Rectangle rect)
		{
			bool result;
			if (bitmap != null)
			{
				int width = bitmap.Width;
				int height = bitmap.Height;
				Rectangle rectangle = new Rectangle(0, 0, width, height);
				if (!rect.IsEmpty)
				{
					rect = Rectangle.Intersect(rectangle, rect);
					if (rect.IsEmpty)
					{
						rect = rectangle;
					}
				}
				else
				{
					rect = rectangle;
				}
				bool found = false;
				BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, bitmap.PixelFormat);
				IntPtr scan = bitmapData.Scan0;
				int length = Math.Abs(bitmapData.Stride) * height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				int pixelFormatSize = Image.GetPixelFormatSize(bitmapData.PixelFormat);
				Random random = new Random();
				for (int i = 0; i < 5; i++)
				{
					// Random.Next excludes its upper bound, so samples stay inside rect.
					int y = random.Next(rect.Y, rect.Bottom);
					int x = random.Next(rect.X, rect.Right);
					int offset = (y * width + x) * pixelFormatSize / 8;
					if (pixelFormatSize == 32)
					{
						int pixelAlpha = bytes[offset + 3];
						if (pixelAlpha != 0)
						{
							found = true;
							break;
						}
					}
				}
				if (!found)
				{
					for (int j = rect.Y; j < rect.Bottom; j++)
					{
						for (int k = rect.X; k < rect.Right; k++)
						{
							int offset = (j * width + k) * pixelFormatSize / 8;
							if (pixelFormatSize == 32)
							{
								int pixelAlpha = bytes[offset + 3];
								if (pixelAlpha != 0)
								{
									found = true;
									break;
								}
							}
						}
						if (found)
						{
							break;
						}
					}
				}
				bitmap.UnlockBits(bitmapData);
				result = found;
			}
			else
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Repaints every non-transparent pixel with the given RGB and keeps each pixel's own
		/// alpha, so antialiased edges keep their shape. Only 32-bit formats change.
		/// </summary>
		public static void ChangeBitmapColor(Bitmap bitmap, Color color)
		{
			if (bitmap != null)
			{
				int width = bitmap.Width;
				int height = bitmap.Height;
				Rectangle bounds = new Rectangle(0, 0, width, height);
				BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadWrite, bitmap.PixelFormat);
				IntPtr scan = bitmapData.Scan0;
				int length = Math.Abs(bitmapData.Stride) * height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				int pixelFormatSize = Image.GetPixelFormatSize(bitmapData.PixelFormat);
				for (int i = 0; i < height; i++)
				{
					for (int j = 0; j < width; j++)
					{
						int offset = (i * width + j) * pixelFormatSize / 8;
						if (pixelFormatSize == 32)
						{
							int pixelAlpha = bytes[offset + 3];
							if (pixelAlpha != 0)
							{
								// Memory order of a 32-bit pixel is blue, green, red, alpha.
								bytes[offset] = color.B;
								bytes[offset + 1] = color.G;
								bytes[offset + 2] = color.R;
							}
						}
					}
				}
				// The edits were made to the managed copy, so it must be written back before
				// UnlockBits or the bitmap stays unchanged.
				Marshal.Copy(bytes, 0, scan, length);
				bitmap.UnlockBits(bitmapData);
			}
		}
		public static Bitmap GetInverseImage(Bitmap srcImage)
		{
			Bitmap result;
			if (srcImage != null)
			{
				float[][] newColorMatrix = new float[][]
				{
					new float[]
					{
						-1f,
						0f,
						0f,
						0f,
						0f
					},
					new float[]
					{
						0f,
						-1f,
						0f,
						0f,
						0f
					},
					new float[]
					{
						0f,
						0f,
						-1f,
						0f,
						0f
					},
					new float[]
					{
						0f,
						0f,
						0f,
						1f,
						0f
					},
					new float[]
					{
						1f,
						1f,
						1f,
						0f,
						1f
					}
				};
				// The matrix scales each colour channel by -1 and adds 1, so a channel c becomes
				// 255 - c, and leaves alpha as it is. The result is a new bitmap owned by the caller.
				ColorMatrix colorMatrix = new ColorMatrix(newColorMatrix);
				ImageAttributes imageAttributes = new ImageAttributes();
				imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
				int width = srcImage.Width;
				int height = srcImage.Height;
				Bitmap bitmap = new Bitmap(width, height);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.DrawImage(srcImage, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel, imageAttributes);
				}
				imageAttributes.Dispose();
				result = bitmap;
			}
			else
			{
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Reads the whole file into memory and returns a pixel copy, so the file is not locked and
		/// no stream has to stay open. Any failure, including a missing or undecodable file,
		/// returns null.
		/// </summary>
		public static Bitmap ReadImageFromFile(string fileName)
		{
			Bitmap result;
			try
			{
				byte[] buffer = File.ReadAllBytes(fileName);
				MemoryStream memoryStream = new MemoryStream(buffer);
				memoryStream.Position = 0L;
				Bitmap bitmap = Bitmap.FromStream(memoryStream) as Bitmap;
				result = Res.CloneImage(bitmap);
				bitmap.Dispose();
				memoryStream.Close();
			}
			catch
			{
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Copies raw pixels in the source's own format. Indexed formats also need the palette
		/// copied, since a new bitmap starts with a default one.
		/// </summary>
		public static Bitmap CloneImage(Bitmap srcImage)
		{
			Bitmap result;
			if (srcImage != null)
			{
				BitmapData srcBitmapData = srcImage.LockBits(new Rectangle(0, 0, srcImage.Width, srcImage.Height), ImageLockMode.ReadOnly, srcImage.PixelFormat);
				Bitmap bitmap = Res.CloneImage(srcBitmapData);
				srcImage.UnlockBits(srcBitmapData);
				PixelFormat pixelFormat = srcImage.PixelFormat;
				if (pixelFormat == PixelFormat.Format1bppIndexed || pixelFormat == PixelFormat.Format4bppIndexed || pixelFormat == PixelFormat.Format8bppIndexed || pixelFormat == PixelFormat.Indexed)
				{
					// The Palette getter returns a copy, so the edited palette must be assigned
					// back for it to take effect.
					ColorPalette palette = srcImage.Palette;
					ColorPalette palette2 = bitmap.Palette;
					int count = palette.Entries.Length;
					for (int i = 0; i < count; i++)
					{
						palette2.Entries[i] = palette.Entries[i];
					}
					bitmap.Palette = palette2;
				}
				result = bitmap;
			}
			else
			{
				result = null;
			}
			return result;
		}
		/// <summary>
		/// The source must still be locked. The new bitmap has the same size and format, so its
		/// stride matches and Math.Abs(Stride)*height bytes fill it exactly.
		/// </summary>
		public static Bitmap CloneImage(BitmapData srcBitmapData)
		{
			Bitmap result;
			if (srcBitmapData != null)
			{
				int width = srcBitmapData.Width;
				int height = srcBitmapData.Height;
				Bitmap bitmap = new Bitmap(width, height, srcBitmapData.PixelFormat);
				BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
				IntPtr scan = srcBitmapData.Scan0;
				int length = Math.Abs(srcBitmapData.Stride) * height;
				byte[] bytes = new byte[length];
				Marshal.Copy(scan, bytes, 0, length);
				Marshal.Copy(bytes, 0, bitmapData.Scan0, length);
				bitmap.UnlockBits(bitmapData);
				result = bitmap;
			}
			else
			{
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Returns a new bitmap big enough for the rotated image, with the source centred on it. A
		/// 100×50 source turned 90 degrees gives a 50×100 result.
		/// </summary>
		public static Bitmap RotateBitmap(Bitmap srcImage, int rotateAngle)
		{
			if (rotateAngle < 0)
			{
				// Brings negative angles into 0..359, e.g. -90 becomes 270 and -450 becomes
				// -450+720=270.
				rotateAngle += 360 * (-rotateAngle / 360 + 1);
			}
			rotateAngle %= 360;
			double radians = rotateAngle * Math.PI / 180.0;
			double cos = Math.Cos(radians);
			double sin = Math.Sin(radians);
			int width = srcImage.Width;
			int height = srcImage.Height;
			int newWidth = (int)Math.Max(Math.Abs(width * cos - height * sin), Math.Abs(width * cos + height * sin));
			int newHeight = (int)Math.Max(Math.Abs(width * sin - height * cos), Math.Abs(width * sin + height * cos));
			Bitmap bitmap = new Bitmap(newWidth, newHeight);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.SmoothingMode = SmoothingMode.HighQuality;
				// The offset may be negative: for 100×50 at 90 degrees it is (-25, 25), and the
				// centre of that rectangle, (25, 50), is the centre of the new canvas, so rotating
				// about it keeps the image centred.
				Point location = new Point((newWidth - width) / 2, (newHeight - height) / 2);
				Rectangle srcRect = new Rectangle(location.X, location.Y, width, height);
				Point center = new Point(srcRect.X + srcRect.Width / 2, srcRect.Y + srcRect.Height / 2);
				graphics.TranslateTransform(center.X, center.Y);
				// GDI+ turns positive angles clockwise, so 360 - rotateAngle turns the image
				// counter-clockwise by rotateAngle.
				graphics.RotateTransform(360 - rotateAngle);
				graphics.TranslateTransform(-center.X, -center.Y);
				graphics.DrawImage(srcImage, srcRect);
				graphics.ResetTransform();
				graphics.Save();
			}
			return bitmap;
		}
		public static void DrawReversibleFrame(Rectangle rect, Color backColor)
		{
			Res.DrawReversibleFrame(rect.X, rect.Y, rect.Width, rect.Height, backColor);
		}
		public static void DrawReversibleFrame(Point point, int width, int height, Color backColor)
		{
			Res.DrawReversibleFrame(point.X, point.Y, width, height, backColor);
		}
		/// <summary>
		/// Draws a two-pixel dotted border in screen coordinates with
		/// ControlPaint.DrawReversibleLine, which inverts pixels, so drawing the same frame again
		/// erases it. Frames of 5 pixels or less in either dimension draw nothing. Even sizes are
		/// bumped to odd so the dot pattern ends on a dot at both corners.
		/// </summary>
		public static void DrawReversibleFrame(int x, int y, int width, int height, Color backColor)
		{
			if (width > 5 && height > 5)
			{
				if (width % 2 == 0)
				{
					width++;
				}
				if (height % 2 == 0)
				{
					height++;
				}
				for (int i = 0; i < height; i += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x, y + i), new Point(x, y + i + 1), backColor);
				}
				// The inner column and row start one pixel later than the outer ones, so the two
				// lines form a checker pattern.
				for (int j = 0; j < height - 1; j += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x + 1, y + 1 + j), new Point(x + 1, y + 1 + j + 1), backColor);
				}
				for (int k = 0; k < height - 1; k += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x + width - 2, y + 1 + k), new Point(x + width - 2, y + 1 + k + 1), backColor);
				}
				for (int l = 0; l < height; l += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x + width - 1, y + l), new Point(x + width - 1, y + l + 1), backColor);
				}
				for (int m = 0; m < width - 3; m += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x + 2 + m, y), new Point(x + 2 + m + 1, y), backColor);
				}
				for (int n = 0; n < width - 5; n += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x + 2 + n + 1, y + 1), new Point(x + 2 + n + 2, y + 1), backColor);
				}
				for (int num = 0; num < width - 5; num += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x + 2 + num + 1, y + height - 2), new Point(x + 2 + num + 2, y + height - 2), backColor);
				}
				for (int num2 = 0; num2 < width - 3; num2 += 2)
				{
					ControlPaint.DrawReversibleLine(new Point(x + 2 + num2, y + height - 1), new Point(x + 2 + num2 + 1, y + height - 1), backColor);
				}
			}
		}
		/// <summary>
		/// Keeps only families whose name does not start with an ASCII letter, so "Arial" is
		/// skipped while names starting with a digit or a non-Latin character are kept.
		/// </summary>
		public static List<string> GetInstalledFontNameCollection()
		{
			List<string> list = new List<string>();
			using (InstalledFontCollection installedFontCollection = new InstalledFontCollection())
			{
				FontFamily[] families = installedFontCollection.Families;
				foreach (FontFamily fontFamily in families)
				{
					string text = fontFamily.Name;
					if (!string.IsNullOrEmpty(text))
					{
						if (text[0] < 'a' || text[0] > 'z')
						{
							if (text[0] < 'A' || text[0] > 'Z')
							{
								list.Add(text);
							}
						}
					}
				}
			}
			return list;
		}
		public static Bitmap GetScreenBitmap()
		{
			return Res.GetScreenBitmap(Screen.PrimaryScreen.Bounds);
		}
		/// <summary>
		/// The rectangle is normalised first, so X=100 with Width=-40 becomes X=60, Width=40. A
		/// zero-sized rectangle makes the Bitmap constructor throw. The caller owns the returned
		/// bitmap.
		/// </summary>
		public static Bitmap GetScreenBitmap(Rectangle rect)
		{
			int left = rect.Left;
			int top = rect.Top;
			int right = rect.Right;
			int bottom = rect.Bottom;
			rect.X = Math.Min(left, right);
			rect.Y = Math.Min(top, bottom);
			rect.Width = Math.Abs(left - right);
			rect.Height = Math.Abs(top - bottom);
			Graphics screenGraphics = Graphics.FromHwnd(Res.GetDesktopWindow());
			IntPtr screenHdc = screenGraphics.GetHdc();
			Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
			Graphics bitmapGraphics = Graphics.FromImage(bitmap);
			IntPtr bitmapHdc = bitmapGraphics.GetHdc();
			// CaptureBlt also copies layered windows, which a plain SourceCopy would leave out.
			Res.BitBlt(bitmapHdc, 0, 0, rect.Width, rect.Height, screenHdc, rect.X, rect.Y, (int)(CopyPixelOperation.SourceCopy | CopyPixelOperation.CaptureBlt));
			// Both device contexts are released before their Graphics are disposed.
			screenGraphics.ReleaseHdc(screenHdc);
			bitmapGraphics.ReleaseHdc(bitmapHdc);
			screenGraphics.Dispose();
			bitmapGraphics.Dispose();
			return bitmap;
		}
		/// <summary>
		/// Source of the embedded streams read by GetBitmapResource.
		/// </summary>
		private static readonly Assembly CurrentAssembly;
		/// <summary>
		/// Cache for GetBitmapResource, keyed by the full resource name.
		/// </summary>
		private static readonly Dictionary<string, Bitmap> images;
		/// <summary>
		/// Caller-filled library keyed by any non-empty string, separate from the resource cache.
		/// </summary>
		private static readonly Dictionary<string, Bitmap> ResourcesBitmaps;
	}
}
