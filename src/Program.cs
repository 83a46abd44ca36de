/*
 * Starts the video player from a command line made of a play switch, then an optional name and a
 * path, and makes sure one process does the playing. The named mutex created at startup tells the
 * first process to open the player window itself. A later process instead finds the running
 * player's window, brings it to the front, and passes the name and path to it in a WM_COPYDATA
 * message. Every run that gets past the play switch ends the process through Environment.Exit.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace HXVideoPlayer
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the named mutex stays referenced for the whole life of the
        /// process.
        /// </summary>
        public static Mutex Mutex = null;
        /// <summary>
        /// Set by the Mutex constructor: true when this process created the named mutex, false when
        /// another process already had it open.
        /// </summary>
        static bool IsOnlyOneProcessInstance = true;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // initiallyOwned is false, so the mutex serves only as a marker for which process
            // started first and is never acquired.
            Mutex = new Mutex(false, "HXVideoPlayer.exe", out IsOnlyOneProcessInstance);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            #region 检查是否以较正确的方式进行了程序的调用
            if (args == null || args.Length < 1)
            {
                MessageBox.Show("请不要直接运行本程序！", "运行出错", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Both checks together require at least two arguments, the switch and the path, before
            // any switch is read.
            if (args.Length < 2)
            {
                MessageBox.Show("无效或未知的程序调用！", "运行出错", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            #endregion

            #region 启动时看有启动参数则转发到悬浮播放器窗体
            // ToLower makes the switch case-insensitive, so "-PLAY" matches as well.
            string cmd = args[0].ToLower();
            switch (cmd)
            {
                case "/p":
                case "-p":
                case "/play":
                case "-play":
                    {
                        int num = args.Length;
                        string name = string.Empty;
                        string path = string.Empty;

                        string data = string.Empty;
                        if (num == 2)
                        {
                            path = args[1];
                        }
                        // With exactly two arguments only the path is set and the name stays
                        // empty; from three arguments on, the second is the name, the third is the
                        // path, and the rest are ignored.
                        if (num >= 3)
                        {
                            name = args[1];
                            path = args[2];
                        }
                        if (IsOnlyOneProcessInstance)
                        {
                            Application.Run(new VideoPlayerForm(name, path));
                        }
                        else
                        {
                            // Looks for a top-level window whose title is "HXVideoPlayer"; the
                            // process scan below runs only when none is found.
                            IntPtr hWnd = Win32.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, "HXVideoPlayer");
                            if (hWnd == IntPtr.Zero)
                            {
                                int id = Process.GetCurrentProcess().Id;
                                foreach (Process process in GetProcesses())
                                {
                                    // The current process is skipped, and the scan stops at the
                                    // first match even when that process's MainWindowHandle is
                                    // zero.
                                    if (process.ProcessName.ToLower() == "hxvideoplayer" && !process.HasExited && process.Id != id)
                                    {
                                        try
                                        {
                                            hWnd = process.MainWindowHandle;
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                    }
                                }
                            }
                            if (hWnd != IntPtr.Zero)
                            {
                                Win32.ShowWindow(hWnd, Win32.SW.RESTORE);
                                Win32.SetForegroundWindow(hWnd);
                            }
                            COPYDATASTRUCT copy;
                            try
                            {
                                // For example, "-p movie.mp4" gives an empty name, so data is
                                // "||~*~||movie.mp4".
                                data = string.Format("{0}{1}{2}", name, "||~*~||", path);
                                copy = new COPYDATASTRUCT();
                                // 指定要传递的字符串的大小 包含字符串结束标记
                                copy.dwData = (IntPtr)Marshal.SizeOf(copy);
                                // Counts bytes in the system default ANSI encoding and adds one
                                // for the terminating null.
                                copy.cbData = Encoding.Default.GetByteCount(data) + 1;
                                copy.lpData = data;
                                IntPtr ptrCopyData = Marshal.AllocCoTaskMem(Marshal.SizeOf(copy));
                                Marshal.StructureToPtr(copy, ptrCopyData, false);
                                // When no window was found the message goes to HWND_BROADCAST.
                                // SendMessage waits until the receiver has handled it, so the
                                // unmanaged copy can be freed right after.
                                Win32.SendMessage(hWnd != IntPtr.Zero ? hWnd : Win32.HWND_BROADCAST, (int)Win32.MSG.WM_COPYDATA, IntPtr.Zero, ptrCopyData);
                                Marshal.FreeCoTaskMem(ptrCopyData);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogError("发送视频消息数据时出错：", ex);
                            }
                        }
                        // Reached after the player form closes in the first process or after
                        // sending in a later one.
                        Environment.Exit(0);
                    }
                    return;
            }
            // Reached only when the first argument is none of the four play switches.
            MessageBox.Show("无效或未知的程序调用！", "运行出错", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            #endregion
        }
        /// <summary>
        /// Retries Process.GetProcesses and waits 500 ms after each failed call, looping until a
        /// call succeeds.
        /// </summary>
        private static Process[] GetProcesses()
        {
            Process[] processes;
            while (true)
            {
                try
                {
                    processes = Process.GetProcesses();
                    break;
                }
                catch (Exception)
                {
                    Thread.Sleep(500);
                }
            }
            return processes;
        }
    }
}
