/*
 * Tests the two VideoPlayerForm labels that send the video URL outside the player. The browser
 * test rewrites the HTTP open command under HKEY_CLASSES_ROOT and clicks the label. A shell script
 * records the arguments it receives, and LogCapture shows whether an error was logged. The
 * clipboard test clicks the copy label and reads the message box that appears. Both reach private
 * controls through TestHelper's Field and Raise.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static HXVideoPlayer.Tests.TestHelper;

namespace HXVideoPlayer.Tests
{
    public class BrowserAndClipboardTests
    {
        [Fact]
        public void OpenInBrowser_StartsRegisteredBrowserWithQuotedUrl_BadCommandIsLogged()
        {
            // A Guid-named folder keeps concurrent runs from sharing the script or its record
            // file.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string browser = Path.Combine(dir, "browser.sh"), record = Path.Combine(dir, "args.txt");
            // The script writes every argument it receives to args.txt, so the file shows what the
            // form launched it with.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$@\" > " + record + "\n");
            // The script must be executable to serve as the registered browser.
            Process.Start("chmod", "+x " + browser).WaitForExit();

            const string command = "HTTP\\shell\\open\\command", path = "HKEY_CLASSES_ROOT\\" + command;
            // The previous default is saved so that the finally block can restore it.
            object old = Registry.GetValue(path, "", null);
            using (LogCapture log = new LogCapture())
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url + "?a=\"b\""))
            {
                try
                {
                    // 没有注册默认浏览器：只读查找，不留下空键，也不记错误
                    Registry.ClassesRoot.DeleteSubKeyTree(command, false);
                    // With the key gone, the click must neither create an empty key nor log
                    // anything.
                    Raise(Field<Control>(form, "lblPlayerOpenInBrowser"), "OnClick");
                    Assert.Null(Registry.ClassesRoot.OpenSubKey(command));
                    Assert.Equal(string.Empty, log.Text);

                    Registry.SetValue(path, "", "\"" + browser + "\" -- \"%1\"");
                    Raise(Field<Control>(form, "lblPlayerOpenInBrowser"), "OnClick");
                    // The browser runs as a separate process, so the record file appears
                    // asynchronously and is polled.
                    Assert.True(WaitFor(() => File.Exists(record) && new FileInfo(record).Length > 0));
                    // The embedded quotes arrive percent-encoded as %22, so they cannot close the
                    // quoted "%1" argument early.
                    Assert.Equal(Url + "?a=%22b%22", File.ReadAllText(record).Trim());
                    Assert.Equal(string.Empty, log.Text);

                    // 没有引号的命令行无法解析：记录错误，再找 IE（这里没有）
                    Registry.SetValue(path, "", browser + " %1");
                    Raise(Field<Control>(form, "lblPlayerOpenInBrowser"), "OnClick");
                    // An unquoted command line cannot be split into path and arguments, and the
                    // exception is logged.
                    Assert.Contains("ArgumentOutOfRangeException", log.Text);
                }
                finally
                {
                    // Restores or removes the key so the machine's default browser setting is left
                    // as it was found.
                    if (old != null) Registry.SetValue(path, "", old); else Registry.ClassesRoot.DeleteSubKeyTree(command, false);
                    Directory.Delete(dir, true);
                }
            }
        }

        [Fact]
        public void CopyLink_PutsUrlOnClipboardAndSaysSo()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                form.Show();
                string message = null;
                // The message box blocks inside OnClick. A WinForms Timer still ticks on the loop
                // the box pumps, so it can find the box by title and close it, letting Raise
                // return.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    // Both titles are matched so a failure box is also closed, and the message
                    // assertion then shows the difference.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "复制成功" || f.Text == "复制失败");
                    if (box != null)
                    {
                        timer.Stop();
                        message = Field<string>(box, "msgbox_text");
                        box.Close();
                    }
                };
                timer.Start();
                Raise(Field<Control>(form, "lblPlayerCopyVideoUrl"), "OnClick");
                timer.Dispose();

                Assert.Equal("视频链接已复制到剪贴板。", message);
                Assert.Equal(Url, Clipboard.GetText());
            }
        }
    }
}
