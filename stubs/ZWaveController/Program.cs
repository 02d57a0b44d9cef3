// Stand-in for the Z-Wave controller hardware (a serial API controller module on a serial port).
// It creates a pseudo-terminal pair, links the application's end to the path given on the command
// line, and answers the serial API frames the application sends (see Controller.cs).
//
//   mono bin/ZWaveController.exe /tmp/zwave     (then open "port=/tmp/zwave;baudrate=115200")
//   mono bin/ZWaveController.exe /tmp/zwave installer     (a module with the installer library)
//
// It prints "ready <path>" once the link exists. Started with a pipe as its input (as the tests
// start it), it stops when that pipe ends and removes the link; otherwise it runs until Ctrl+C or
// kill, and the next start replaces the link left behind.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace ZWaveController
{
    internal static class Program
    {
        private const int O_RDWR = 0x2;
        private const int O_NOCTTY = 0x100;
        private const int TCSANOW = 0;

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int actions, byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int symlink(string target, string linkPath);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

        private static int master;
        private static object writeLock = new object();

        private static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && args[1] != "installer"))
            {
                Console.Error.WriteLine("usage: ZWaveController.exe <link path, lower case> [installer]");
                return 2;
            }
            string link = args[0];

            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
            {
                Console.Error.WriteLine("cannot create a pseudo-terminal: errno " + Marshal.GetLastWin32Error());
                return 1;
            }
            string slave = Marshal.PtrToStringAnsi(ptsname(master));

            // Holding the slave end open keeps the pty alive while the application closes and
            // reopens it; raw mode passes every byte through unchanged and without echo.
            int slaveFd = open(slave, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            if (slaveFd < 0 || tcgetattr(slaveFd, termios) != 0)
            {
                Console.Error.WriteLine("cannot open " + slave + ": errno " + Marshal.GetLastWin32Error());
                return 1;
            }
            cfmakeraw(termios);
            tcsetattr(slaveFd, TCSANOW, termios);

            File.Delete(link);
            if (symlink(slave, link) != 0)
            {
                Console.Error.WriteLine("cannot link " + link + ": errno " + Marshal.GetLastWin32Error());
                return 1;
            }

            Controller controller = new Controller(Send, args.Length == 2);
            Thread reader = new Thread(delegate()
            {
                byte[] buffer = new byte[256];
                while (true)
                {
                    int n = (int)read(master, buffer, new IntPtr(buffer.Length));
                    if (n <= 0)
                    {
                        Thread.Sleep(50);
                        continue;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        controller.Receive(buffer[i]);
                    }
                }
            });
            reader.IsBackground = true;
            reader.Start();

            Console.WriteLine("ready " + link + " (" + slave + ")");
            if (!InputIsPipe())
            {
                Thread.Sleep(Timeout.Infinite);
            }
            while (Console.In.ReadLine() != null)
            {
            }
            File.Delete(link);
            return 0;
        }

        private static bool InputIsPipe()
        {
            byte[] target = new byte[64];
            int n = (int)readlink("/proc/self/fd/0", target, new IntPtr(target.Length));
            return n > 0 && System.Text.Encoding.ASCII.GetString(target, 0, n).StartsWith("pipe:");
        }

        private static void Send(byte[] data)
        {
            lock (writeLock)
            {
                write(master, data, new IntPtr(data.Length));
            }
        }
    }
}
