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
        public void J7_OpenInBrowser_StartsRegisteredBrowserWithQuotedUrl_BadCommandIsLogged()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string browser = Path.Combine(dir, "browser.sh"), record = Path.Combine(dir, "args.txt");
            File.WriteAllText(browser, "#!/bin/sh\necho \"$@\" > " + record + "\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();

            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("HTTP\\shell\\open\\command"))
            using (LogCapture log = new LogCapture())
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url + "?a=\"b\""))
            {
                object old = key.GetValue("");
                try
                {
                    key.SetValue("", "\"" + browser + "\" -- \"%1\"");
                    Raise(Field<Control>(form, "lblPlayerOpenInBrowser"), "OnClick");
                    Assert.True(WaitFor(() => File.Exists(record) && new FileInfo(record).Length > 0));
                    Assert.Equal(Url + "?a=%22b%22", File.ReadAllText(record).Trim());
                    Assert.Equal(string.Empty, log.Text);

                    // 没有引号的命令行无法解析：记录错误，再找 IE（这里没有）
                    key.SetValue("", browser + " %1");
                    Raise(Field<Control>(form, "lblPlayerOpenInBrowser"), "OnClick");
                    Assert.Contains("ArgumentOutOfRangeException", log.Text);
                }
                finally
                {
                    if (old != null) key.SetValue("", old); else key.DeleteValue("", false);
                    Directory.Delete(dir, true);
                }
            }
        }

        [Fact]
        public void J8_CopyLink_PutsUrlOnClipboardAndSaysSo()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                form.Show();
                string message = null;
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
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
