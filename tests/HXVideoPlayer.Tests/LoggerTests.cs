/*
 * Covers Logger's level filter, its entry formats and its default file path. _LogLevel is set by
 * reflection to 0–3: errors must pass from 1, warnings from 2 and info only at 3, and the file
 * must hold the GB2312 bytes. The finally block resets the static field to -1 because other tests
 * share it.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using static HXVideoPlayer.Tests.TestHelper;

namespace HXVideoPlayer.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LogLevel_FiltersEntries_FileIsGB2312()
        {
            try
            {
                for (int level = 0; level <= 3; level++)
                {
                    SetField(typeof(Logger), "_LogLevel", level);
                    using (LogCapture log = new LogCapture())
                    {
                        Logger.LogInfo("信息{0}", level);
                        Logger.LogWarning("警告");
                        Logger.LogError("错误");
                        Assert.Equal(level >= 3, log.Text.Contains("信息" + level));
                        Assert.Equal(level >= 2, log.Text.Contains("-----------------warning "));
                        Assert.Equal(level >= 1, log.Text.Contains("错误"));
                        if (level > 0)
                        {
                            byte[] gb2312 = Encoding.GetEncoding("gb2312").GetBytes("错误");
                            // Hyphenated hex strings turn a byte-sequence search into a substring
                            // check on the file contents.
                            Assert.Contains(BitConverter.ToString(gb2312), BitConverter.ToString(File.ReadAllBytes(Logger.LogFilePath)));
                        }
                    }
                }
            }
            finally
            {
                SetField(typeof(Logger), "_LogLevel", -1);
            }
        }

        [Fact]
        public void LogError_WithException_DumpsInnerExceptions()
        {
            using (LogCapture log = new LogCapture())
            {
                Logger.LogError("出错：", new InvalidOperationException("外层", new ArgumentException("内层")));
                Assert.StartsWith("-----------------error " + DateTime.Now.ToString("yyyy-MM-dd"), log.Text);
                Assert.Contains("出错：\r\nDump exception start.", log.Text);
                // Each inner exception gets its own "Inner exception:" header followed by a full
                // dump.
                Assert.Contains("Inner exception:\r\nDump exception start.\r\nSystem.ArgumentException: 内层", log.Text);
            }
        }

        [Fact]
        public void LogFilePath_DefaultsToDatedFileInLogsFolder()
        {
            // Assigning null makes the getter rebuild the dated default path.
            Logger.LogFilePath = null;
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "LogFile" + DateTime.Now.ToString("yyyy-MM-dd") + ".Log"), Logger.LogFilePath);
            // Reading the path has created the Logs folder.
            Assert.True(Directory.Exists(Logger.LogFileDic));
            // Reset again so later tests start from the default path.
            Logger.LogFilePath = null;
        }
    }
}
