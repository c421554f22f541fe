/*
 * Hides the Windows taskbar for kiosk display. enable sets a volatile flag and starts a task that,
 * every 30 seconds, finds the Shell_TrayWnd window and hides it with ShowWindow 0, so the first
 * hide comes 30 seconds after the call. disable clears the flag, which ends the loop at its next
 * wake-up, and shows the taskbar again with ShowWindow 1.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Interop;

namespace SolreDor
{
    class KioskMode
    {        
        private const int USE_ALT = 0x1;
        private const int USE_CTRL = 0x2;
        private const int USE_SHIFT = 0x4;
        private const int USE_WIN = 0x8;

        private short mHotKeyId;
        private volatile bool mEnabled;

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = false)]
        static extern int FindWindow(string cls, string wndwText);
        [DllImport("user32.dll")]
        static extern int ShowWindow(int hwnd, int cmd);
        [DllImport("user32.dll",
                    CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern Int64 SHAppBarMessage(long dword, int cmd);

        [DllImport("user32.dll")]
        private static extern int RegisterHotKey(IntPtr hwnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        private static extern int UnregisterHotKey(IntPtr hwnd, int id);

        public void enable()
        {
            mEnabled = true;
            //KiosMode FullScreen thread
            Task.Run(async delegate {

                while (true)
                {
                    
                    // The flag is checked after the delay, so after disable the task can stay
                    // alive up to 30 seconds before it exits.
                    await Task.Delay(30000);
                    //disable() encerra a thread
                    if (!mEnabled)
                    {
                        break;
                    }

                    int hwnd = FindWindow("Shell_TrayWnd", null);
                    ShowWindow(hwnd, 0);
                }
            });
        }//enable()

        public void disable() {
            mEnabled = false;
            ShowWindow(FindWindow("Shell_TrayWnd", null), 1);
        }
    }
}
