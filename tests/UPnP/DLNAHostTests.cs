/*
 * Runs the DLNA host executable under mono as a child process against generated UPnP device
 * descriptions, then checks its console output and the C sources and project file it writes to a
 * save folder. MakeDescription produces the input files and StartHost launches the host. Each test
 * reads standard output to the end before waiting for exit. The second test answers a settings
 * dialog the host opens on the X display: it first records the windows that already carry the
 * dialog's title, then AnswerDialog finds the new one through Xlib, sends key events and a close
 * request, and closes the display.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests.UPnP
{
    // The DLNA plug-ins (MDMD, PowerManagement, RUIClient) run through the host example, as its README command does.
    public class DLNAHostTests
    {
        /// <summary>
        /// Writes a minimal device description with one service and returns its path. The service
        /// description goes to a fixed S.xml beside it, so calls into the same folder rewrite one
        /// shared file with identical content. For "Fan" the device type becomes
        /// urn:schemas-upnp-org:device:Fan:1, the text the first test expects the host to print.
        /// </summary>
        static string MakeDescription(string dir, string type)
        {
            File.WriteAllText(Path.Combine(dir, type + ".xml"), "<root xmlns=\"urn:schemas-upnp-org:device-1-0\"><device><deviceType>urn:schemas-upnp-org:device:" + type
                + ":1</deviceType><friendlyName>" + type + "</friendlyName><serviceList><service><serviceType>urn:schemas-upnp-org:service:S:1</serviceType>"
                + "<SCPDURL>S.xml</SCPDURL><controlURL>c</controlURL></service></serviceList></device></root>");
            File.WriteAllText(Path.Combine(dir, "S.xml"), "<scpd xmlns=\"urn:schemas-upnp-org:service-1-0\"><serviceStateTable><stateVariable><name>V</name><dataType>i4</dataType></stateVariable></serviceStateTable></scpd>");
            return Path.Combine(dir, type + ".xml");
        }

        /// <summary>
        /// The folder one level above the test assembly's folder. StartHost goes one level further
        /// up to reach stubs, and the second test takes PowerManagement.dll from here.
        /// </summary>
        static readonly string Bin = Path.Combine(Path.GetDirectoryName(typeof(DLNAHostTests).Assembly.Location), "..");

        /// <summary>
        /// Starts the host with the save folder, the word NMAKE and the caller's already quoted
        /// arguments. Standard output is redirected so tests can assert on it, and the caller owns
        /// and disposes the returned process.
        /// </summary>
        static Process StartHost(string save, string arguments)
        {
            string host = Path.Combine(Bin, "..", "stubs", "DLNAHost", "bin", "Release", "DLNAHost.exe");
            var start = new ProcessStartInfo("mono", "\"" + host + "\" \"" + save + "\" NMAKE " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true };
            // MONO_IOMAP=all lets mono map Windows-style path separators and letter case when the
            // host works with files.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern IntPtr XStringToKeysym(string name);
        [DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Returns the top-level windows, the direct children of the root, whose name equals title.
        /// Deeper windows are not searched, and a window without a name (XFetchName returning 0) is
        /// skipped.
        /// </summary>
        static List<IntPtr> Windows(IntPtr display, string title)
        {
            var found = new List<IntPtr>();
            XQueryTree(display, XDefaultRootWindow(display), out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
            // children is a native array of window ids, read one pointer-sized entry at a time.
            for (int c = 0; c < count; c++)
                if (XFetchName(display, Marshal.ReadIntPtr(children, c * IntPtr.Size), out IntPtr name) != 0 && Marshal.PtrToStringAnsi(name) == title)
                    found.Add(Marshal.ReadIntPtr(children, c * IntPtr.Size));
            return found;
        }

        /// <summary>
        /// Sends one XEvent built from fields, which are padded with zeros to 24 longs, the 192
        /// bytes of an XEvent on 64-bit. Propagation is requested only when a mask is given. With
        /// mask 0 the X server delivers the event to the client that created the window, which is
        /// how the close request reaches the host.
        /// </summary>
        static void Send(IntPtr display, IntPtr window, long mask, params long[] fields)
        {
            Array.Resize(ref fields, 24); // sizeof(XEvent)
            XSendEvent(display, window, mask != 0, (IntPtr)mask, fields);
        }

        // A dialog of the host's process on the tests' X display (xvfb-run), answered as its user
        // does: keys to the new window with this title (forms of the tests' own may carry it too),
        // then the close request (Xvfb has no window manager).
        static void AnswerDialog(IntPtr display, string title, List<IntPtr> before, params string[] keys)
        {
            // Polls every 100 ms for up to 600 rounds, about 60 s, for a window with this title
            // that was not in before. The assert fails the test if none appears.
            IntPtr window = IntPtr.Zero;
            for (int i = 0; i < 600 && window == IntPtr.Zero; i++, Thread.Sleep(100))
                window = Windows(display, title).Except(before).FirstOrDefault();
            Assert.NotEqual(IntPtr.Zero, window);
            // In each key event, slot 10 holds the 32-bit state followed by the keycode, so
            // shifting the keycode left by 32 leaves state 0 (no modifiers). Slot 11 sets
            // same_screen, and mask 3 selects key press and release.
            Thread.Sleep(1000);
            // The events' leading fields: type, serial, send_event, display, window, then per type.
            foreach (string key in keys)
                for (int type = 2; type <= 3; type++) // KeyPress, KeyRelease: state and keycode, same_screen
                    Send(display, window, 3, type, 0, 0, 0, (long)window, 0, 0, 0, 0, 0, (long)XKeysymToKeycode(display, XStringToKeysym(key)) << 32, 1);
            // ClientMessage: message_type WM_PROTOCOLS, format 32, WM_DELETE_WINDOW
            Send(display, window, 0, 33, 0, 0, 0, (long)window, (long)XInternAtom(display, "WM_PROTOCOLS", false), 32, (long)XInternAtom(display, "WM_DELETE_WINDOW", false));
            // XCloseDisplay flushes the queued events to the server, so the keys and the close
            // request are delivered only here. It also frees the display, so the caller must not
            // use it afterwards.
            XCloseDisplay(display);
        }

        [Fact]
        public void HostRunWritesEveryPluginsPiecesAndFillsPowerManagementPerDevice()
        {
            // Each test writes into a fresh random folder under the temp path, and the host writes
            // its pieces into the out subfolder.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string save = Path.Combine(dir, "out");
            // Both descriptions go to one run, so the host sees two devices, Light and Fan, whose
            // names become prefixes in the generated code.
            using (Process p = StartHost(save, "\"" + MakeDescription(dir, "Light") + "\" \"" + MakeDescription(dir, "Fan") + "\""))
            {
                // Output is read to the end before waiting, so the host cannot block on a full
                // pipe while the test waits for it to exit.
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(0, p.ExitCode);
                Assert.Contains("Plug-in: M-DMD - Mobile Digital Media Download Controller", output);
                Assert.Contains("Plug-in: Power Management - ", output);
                Assert.Contains("Plug-in: RUI Client - ", output);
                Assert.Contains("Device: Fan (urn:schemas-upnp-org:device:Fan:1), prefix Fan", output);
            }

            string main = File.ReadAllText(Path.Combine(save, "main.c"));
            Assert.Contains("MDMD_Browser = FB_CreateFilteringBrowser", main);
            Assert.Contains("RUIObject = XRT_Reference_Initialize", main);
            Assert.Contains("XRT_Reference_IPAddress_Changed(RUIObject);", main);
            Assert.Contains("CreateThread(NULL, 0, &StartHiddenWindow, NULL, 0, &pWThId);", main);
            Assert.Contains("PM LightPMInstance;", main);
            Assert.Contains("free(FanPattern);", main);
            // No file anywhere under the save folder may keep the text {{{.
            foreach (string file in Directory.GetFiles(save, "*.*", SearchOption.AllDirectories))
                Assert.DoesNotContain("{{{", File.ReadAllText(file));
            string impl = File.ReadAllText(Path.Combine(save, "PowerManagement", "PowerManagement_Impl.c"));
            // With two devices, PowerManagement_Impl.c must hold exactly one setup function per
            // device prefix, neither missing nor repeated.
            Assert.Single(Regex.Matches(impl, "void LightPM_Sample_Application_Setup"));
            Assert.Single(Regex.Matches(impl, "void FanPM_Sample_Application_Setup"));

            string project = File.ReadAllText(Path.Combine(save, "Project.txt"));
            Assert.Contains("SOURCE=.\\PowerManagement\\PowerManagement.c", project);
            Assert.Contains("/libpath:\"PowerManagement\\Pattern\\lib\\Release\\\"", project);
            // An empty libpath entry must not appear beside the Pattern library path.
            Assert.DoesNotContain("/libpath:\"\"", project);
            Assert.Contains("\nDEFINES=MSCP MICROSTACK_NO_STDAFX\n", project);
        }

        [Fact]
        public void PowerManagementControlPointAloneBuildsWithoutTheDeviceSide()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string save = Path.Combine(dir, "out");
            // XOpenDisplay with a null name opens the display named by DISPLAY, which xvfb-run
            // sets. AnswerDialog closes it.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            // Windows titled Advanced that exist before the host starts are recorded, so
            // AnswerDialog waits only for the host's new one.
            List<IntPtr> before = Windows(display, "Advanced");
            // The PowerManagement plug-in with --advanced makes the host open its Advanced dialog,
            // which the test answers before reading output.
            using (Process p = StartHost(save, "\"" + MakeDescription(dir, "Light") + "\" \"" + Path.Combine(Bin, "PowerManagement.dll") + "\" --advanced"))
            {
                try
                {
                    // Its settings dialog: device box cleared, control point box ticked.
                    AnswerDialog(display, "Advanced", before, "space", "Tab", "space");
                    Assert.Contains("Configuration files: PowerManagementCP.upnpsg", p.StandardOutput.ReadToEnd());
                    Assert.True(p.WaitForExit(60000));
                    Assert.Equal(0, p.ExitCode);
                }
                finally { if (!p.HasExited) p.Kill(); }
            }
            // With the device box cleared, only the controller side is generated: its setup call
            // and files are present and no PowerManagement folder is written.
            Assert.Contains("PMCP_Sample_Application_Setup(main_PMController);", File.ReadAllText(Path.Combine(save, "main.c")));
            Assert.True(File.Exists(Path.Combine(save, "PowerManagementController", "PowerManagementController_Impl.h")));
            Assert.False(Directory.Exists(Path.Combine(save, "PowerManagement")));
            foreach (string file in Directory.GetFiles(save, "*.*", SearchOption.AllDirectories))
                Assert.DoesNotContain("{{{", File.ReadAllText(file));
        }
    }
}
