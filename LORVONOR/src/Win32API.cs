using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LORVONOR
{
    /// <summary>
    /// The Windows calls the program makes. On Windows they go to user32 and shell32; elsewhere
    /// (Mono on Linux) ShellExecute opens the file or URL with the desktop's handler (xdg-open),
    /// and the window-placement calls fail as for a window they cannot reach, since there the
    /// window of another process has no handle (Process.MainWindowHandle is zero).
    /// </summary>
    public static class Win32API
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public uint Length;
            public uint Flags;
            public uint ShowCmd;
            public POINT MinPosition;
            public POINT MaxPosition;
            public RECT NormalPosition;
        }

        public enum SW_FLAGS : uint
        {
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_RESTORE = 9
        }

        public enum WPF_FLAGS : uint
        {
            WPF_RESTORETOMAXIMIZED = 2
        }

        /// <summary>The show commands ShellExecute takes.</summary>
        public static class CommandStates
        {
            public const int SW_SHOWNORMAL = 1;
        }

        private static bool OnWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        private static extern bool NativeGetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement);

        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
        private static extern bool NativeSetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool NativeSetForegroundWindow(IntPtr hWnd);

        [DllImport("shell32.dll", EntryPoint = "ShellExecute", CharSet = CharSet.Unicode)]
        private static extern IntPtr NativeShellExecute(IntPtr hwnd, string verb, string file, string parameters, string directory, int showCmd);

        public static bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT placement)
        {
            placement = new WINDOWPLACEMENT { Length = (uint)Marshal.SizeOf(typeof(WINDOWPLACEMENT)) };
            return hWnd != IntPtr.Zero && OnWindows && NativeGetWindowPlacement(hWnd, ref placement);
        }

        public static bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement)
        {
            return hWnd != IntPtr.Zero && OnWindows && NativeSetWindowPlacement(hWnd, ref placement);
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            return hWnd != IntPtr.Zero && OnWindows && NativeSetForegroundWindow(hWnd);
        }

        /// <summary>Opens a file or URL with its handler; as on Windows, a result above 32 means success.</summary>
        public static IntPtr ShellExecute(IntPtr hwnd, string verb, string file, string parameters, string directory, int showCmd)
        {
            if (OnWindows)
                return NativeShellExecute(hwnd, verb, file, parameters, directory, showCmd);
            try
            {
                var start = new ProcessStartInfo("xdg-open", "\"" + file.Replace("\"", "\\\"") + "\"") { UseShellExecute = false };
                if (!string.IsNullOrEmpty(directory))
                    start.WorkingDirectory = directory;
                using (Process.Start(start))
                    return new IntPtr(33);
            }
            catch (Win32Exception)
            {
                return new IntPtr(2); // ERROR_FILE_NOT_FOUND: no handler to start
            }
        }
    }
}
