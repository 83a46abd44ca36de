/*
 * Runs the non-public Program.Main by reflection with missing or bad arguments. It checks that
 * Main shows a "运行出错" message box with the expected text, opens no VideoPlayerForm, and returns
 * once the box is closed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static HXVideoPlayer.Tests.TestHelper;

namespace HXVideoPlayer.Tests
{
    public class ProgramTests
    {
        [Theory]
        [InlineData(new string[0], "请不要直接运行本程序！")]
        [InlineData(new[] { "/play" }, "无效或未知的程序调用！")]
        [InlineData(new[] { "/open", Url }, "无效或未知的程序调用！")]
        public void WrongCall_ShowsErrorMessageAndOpensNoWindow(string[] args, string message)
        {
            MethodInfo main = typeof(VideoPlayerForm).Assembly.GetType("HXVideoPlayer.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Main blocks in a modal box, so it gets its own STA thread, as WinForms requires.
            Thread thread = new Thread(() => main.Invoke(null, new object[] { args }));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // 找到弹出的错误消息框，确认内容后关掉它
            Form box = null;
            Assert.True(WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "运行出错")) != null));
            Assert.Equal(message, Field<string>(box, "msgbox_text"));
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is VideoPlayerForm);
            // The box belongs to Main's thread, so it is closed through Invoke; Join then proves
            // Main returned.
            box.Invoke((MethodInvoker)box.Close);
            Assert.True(thread.Join(5000));
        }
    }
}
