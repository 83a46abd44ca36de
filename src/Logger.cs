/*
 * Appends timestamped error, warning and info entries to a date-named text file in a Logs folder
 * under the application's base directory. Every public overload funnels into one of three
 * WriteMessage variants, which filter by a LogLevel read once from appSettings, build a header
 * line with category, date, time and process id, then append under a shared lock. Folder, file
 * path, level and process id are computed lazily and cached in static fields.
 */
using System;
using System.Text;
using System.Configuration;
using System.IO;
using System.Diagnostics;
using System.Threading;


namespace HXVideoPlayer
{
public static class Logger
{

    #region 公共方法
    /// <summary>
    /// 记录错误日志
    /// </summary>
    /// <param name="ex"></param>
    public static void LogError(Exception ex)
    {
        WriteMessage(ex, "error");
    }

    /// <summary>
    /// 记录错误日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(string message, Exception ex)
    {
        // Exception details are appended to the message text and the string overload writes it; a
        // call with a string and an Exception picks this overload over the params form.
        message = message + "\r\n" + DumpException(ex);
        WriteMessage(message, "error");
    }

    /// <summary>
    /// 记录错误日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        WriteMessage(message, "error");
    }

    /// <summary>
    /// 记录错误日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(string message)
    {
        WriteMessage(message, "error");
    }

    /// <summary>
    /// 记录错误日志
    /// </summary>
    /// <param name="formatter"></param>
    /// <param name="args"></param>
    public static void LogError(string formatter, params object[] args)
    {
        // string.Format runs before the level check, so a malformed format string throws
        // FormatException to the caller even when errors are filtered out.
        WriteMessage(string.Format(formatter, args), "error");
    }


    /// <summary>
    /// 记录警告日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogWarning(object message)
    {
        WriteMessage(message, "warning");
    }

    /// <summary>
    /// 记录警告日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogWarning(string message)
    {
        WriteMessage(message, "warning");
    }

    /// <summary>
    /// 记录警告日志
    /// </summary>
    /// <param name="formatter"></param>
    /// <param name="args"></param>
    public static void LogWarning(string formatter, params object[] args)
    {
        WriteMessage(string.Format(formatter, args), "warning");
    }


    /// <summary>
    /// 记录信息日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogInfo(object message)
    {
        WriteMessage(message, "info");
    }

    /// <summary>
    /// 记录信息日志
    /// </summary>
    /// <param name="message"></param>
    public static void LogInfo(string message)
    {
        WriteMessage(message, "info");
    }

    /// <summary>
    /// 记录信息日志
    /// </summary>
    /// <param name="formatter"></param>
    /// <param name="args"></param>
    public static void LogInfo(string formatter, params object[] args)
    {
        WriteMessage(string.Format(formatter, args), "info");
    }

    #endregion


    #region 成员变量及属性
    /// <summary>
    /// Every write uses GB2312, so the log file has to be read back in that encoding.
    /// </summary>
    private static Encoding DefaultEncoding = Encoding.GetEncoding("gb2312");

    private static string _LogFileDic = null;
    /// <summary>
    /// 日志文件的存放目录
    /// </summary>
    public static string LogFileDic
    {
        get
        {
            // The default folder is created only when first computed here; a folder given through
            // the setter is created later by the LogFilePath getter.
            if (_LogFileDic == null)
            {
                _LogFileDic = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                if (!Directory.Exists(_LogFileDic))
                    Directory.CreateDirectory(_LogFileDic);
            }
            return _LogFileDic;
        }
        set
        {
            _LogFileDic = value;
        }
    }


    private static string _LogFilePath = null;
    /// <summary>
    /// 日志文件的路径
    /// </summary>
    public static string LogFilePath
    {
        get
        {
            if (_LogFilePath == null)
            {
                if (!Directory.Exists(LogFileDic))
                    Directory.CreateDirectory(LogFileDic);
                // The date is fixed at first access and cached, so a process running past midnight
                // keeps writing to the file of its first day, and changing LogFileDic after this
                // point does not move the file.
                _LogFilePath = Path.Combine(LogFileDic, "LogFile" + DateTime.Now.ToString("yyyy-MM-dd") + ".Log");
            }
            return _LogFilePath;
        }
        set
        {
            _LogFilePath = value;
        }
    }

    private static string _ProcessId;

    public static Process GetCurrentProcessSafe()
    {
        Process process;
        // Retries every 500 ms until the call succeeds, blocking the caller for as long as it
        // keeps failing.
        while (true)
        {
            try
            {
                process = Process.GetCurrentProcess();
                break;
            }
            catch (Exception)
            {
                Thread.Sleep(500);
            }
        }
        return process;
    }

    private static string ProcessId
    {
        get
        {
            // The id is looked up once and reused in every header.
            if (string.IsNullOrEmpty(_ProcessId))
                _ProcessId = GetCurrentProcessSafe().Id.ToString();
            return _ProcessId;
        }
    }

    private static int _LogLevel = -1;
    private static int LogLevel
    {
        get
        {
            // -1 marks the level as not yet read. Levels: 3 writes all, 2 drops info, 1 keeps only
            // errors, 0 writes nothing.
            if (_LogLevel == -1)
            {
                string logLevel = ConfigurationSettings.AppSettings["LogLevel"];
                if (string.IsNullOrEmpty(logLevel))
                {
                    _LogLevel = 3;//默认所有log都写
                }
                else
                {
                    // A non-numeric value makes int.Parse throw and a value outside 0-3 throws
                    // ApplicationException; either surfaces from a logging call, because the level
                    // check sits outside the try block.
                    _LogLevel = int.Parse(logLevel);
                    if (_LogLevel > 3 || _LogLevel < 0)
                        throw new ApplicationException("AppSettings节中的LogLevel配置项范围错误。必须为0-3的整数。");
                }
            }
            return _LogLevel;
        }
    }

    /// <summary>
    /// Serializes appends from threads of this process; entries from other processes writing the
    /// same file are told apart only by the process id in the header.
    /// </summary>
    private static object writeLock = new object();
    #endregion


    private static void WriteMessage(string message, string category)
    {
        // With LogLevel 2, info returns here, while warning and error pass all three checks.
        if (LogLevel < 3 && category == "info")
            return;
        if (LogLevel < 2 && category == "warning")
            return;
        if (LogLevel < 1 && category == "error")
            return;
        lock (writeLock)
        {
            DateTime date = DateTime.Now;
            // The header holds category, yyyy-MM-dd date, time of day and process id, framed by
            // dashes, and the message follows on its own line.
            string logHeader = category + " " + date.ToString("yyyy-MM-dd") + " " + date.TimeOfDay.ToString() + " " + ProcessId;
            string formatString = "-----------------{0}--------------------\r\n{1}\r\n";
            string fullMessage = string.Format(formatString, logHeader, message);
            try
            {
                File.AppendAllText(LogFilePath, fullMessage, DefaultEncoding);
            }
            catch (Exception ex)
            {
                // IO failures while appending are reported to Trace instead of reaching the
                // caller.
                Trace.TraceError(ex.ToString());
            }
        }
    }

    private static void WriteMessage(object message, string category)
    {

        if (LogLevel < 3 && category == "info")
            return;
        if (LogLevel < 2 && category == "warning")
            return;
        if (LogLevel < 1 && category == "error")
            return;
        lock (writeLock)
        {
            DateTime date = DateTime.Now;
            string logHeader = category + " " + date.ToString("yyyy-MM-dd") + " " + date.TimeOfDay.ToString() + " " + ProcessId;
            string formatString = "-----------------{0}--------------------\r\n{1}\r\n";
            // string.Format uses the object's ToString, and a null message becomes an empty line.
            string fullMessage = string.Format(formatString, logHeader, message);
            try
            {
                File.AppendAllText(LogFilePath, fullMessage, DefaultEncoding);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }
    }

    private static void WriteMessage(Exception exception, string category)
    {

        if (LogLevel < 3 && category == "info")
            return;
        if (LogLevel < 2 && category == "warning")
            return;
        if (LogLevel < 1 && category == "error")
            return;
        lock (writeLock)
        {
            DateTime date = DateTime.Now;
            string logHeader = category + " " + date.ToString("yyyy-MM-dd") + " " + date.TimeOfDay.ToString() + " " + ProcessId;
            string formatString = "-----------------{0}--------------------\r\n{1}\r\n";
            // A null exception throws here, inside the lock but outside the try, so it reaches the
            // caller.
            string message = DumpException(exception);
            string fullMessage = string.Format(formatString, logHeader, message);
            try
            {
                File.AppendAllText(LogFilePath, fullMessage, DefaultEncoding);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }
    }


    private static string DumpException(Exception ex)
    {
        string message = "Dump exception start.\r\n";
        message += ex.ToString() + "\r\n";

        // Each nested level adds its own section; since Exception.ToString already includes inner
        // exception text, inner exceptions appear again in these sections.
        if (ex.InnerException != null)
        {
            message += "Inner exception:\r\n";
            message += DumpException(ex.InnerException);
            message += "Inner exception dump finished.\r\n";
        }
        message += "Dump exception finished.\r\n";
        return message;
    }

}
}
