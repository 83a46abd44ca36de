/*
 * Reflection and message-pump helpers let the form tests read private fields, set private static
 * fields, call protected event methods and wait for asynchronous window-state changes. LogCapture
 * redirects Logger to a unique temporary file for one using block and deletes that file on
 * dispose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// 窗体测试并行运行时 Mono 的测试宿主偶尔会崩溃
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HXVideoPlayer.Tests
{
    /// <summary>
    /// 测试用的反射辅助方法
    /// </summary>
    static class TestHelper
    {
        public const string Url = "https://example.com/video/12.mp4";

        /// <summary>
        /// Only fields declared on the runtime type itself are found, because private fields of
        /// base classes are not returned for these binding flags.
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void SetField(Type type, string name, object value)
        {
            type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>
        /// 调用控件的受保护事件方法，例如 OnClick、OnMouseEnter
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e = null)
        {
            MethodInfo info = null;
            // DeclaredOnly limits each lookup to one type, so the loop climbs through the base
            // types and invokes the most derived declaration of the method.
            for (Type type = control.GetType(); info == null; type = type.BaseType)
            {
                info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            }
            info.Invoke(control, new object[] { e ?? EventArgs.Empty });
        }

        public static MouseEventArgs Mouse(int x, int y, MouseButtons button = MouseButtons.Left, int clicks = 1)
        {
            return new MouseEventArgs(button, clicks, x, y, 0);
        }

        /// <summary>
        /// 处理消息直到条件成立（窗口管理器异步完成最大化、还原），最多等 5 秒
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // The condition is evaluated once more after the loop, so false means it still did not
            // hold after five seconds of pumping messages.
            return condition();
        }

        public static Color Pixel(Image image)
        {
            return ((Bitmap)image).GetPixel(0, 0);
        }
    }

    /// <summary>
    /// 让 Logger 在测试期间写入一个临时日志文件
    /// </summary>
    sealed class LogCapture : IDisposable
    {
        readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".Log");

        public LogCapture()
        {
            Logger.LogFilePath = path;
        }

        public string Text
        {
            // Returns an empty string when the file does not exist yet; otherwise the whole file
            // is read as GB2312 text.
            get { return File.Exists(path) ? File.ReadAllText(path, Encoding.GetEncoding("gb2312")) : string.Empty; }
        }

        public void Dispose()
        {
            Logger.LogFilePath = null;
            // File.Delete does not throw when the file was never created, for example when nothing
            // was logged.
            File.Delete(path);
        }
    }
}
