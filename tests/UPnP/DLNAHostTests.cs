using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.UPnP
{
    // The DLNA plug-ins (MDMD, PowerManagement, RUIClient) run through the host example, as its README command does.
    public class DLNAHostTests
    {
        static string MakeDescription(string dir, string type)
        {
            File.WriteAllText(Path.Combine(dir, type + ".xml"), "<root xmlns=\"urn:schemas-upnp-org:device-1-0\"><device><deviceType>urn:schemas-upnp-org:device:" + type
                + ":1</deviceType><friendlyName>" + type + "</friendlyName><serviceList><service><serviceType>urn:schemas-upnp-org:service:S:1</serviceType>"
                + "<SCPDURL>S.xml</SCPDURL><controlURL>c</controlURL></service></serviceList></device></root>");
            File.WriteAllText(Path.Combine(dir, "S.xml"), "<scpd xmlns=\"urn:schemas-upnp-org:service-1-0\"><serviceStateTable><stateVariable><name>V</name><dataType>i4</dataType></stateVariable></serviceStateTable></scpd>");
            return Path.Combine(dir, type + ".xml");
        }

        [Fact]
        public void HostRunWritesEveryPluginsPiecesAndFillsPowerManagementPerDevice()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string save = Path.Combine(dir, "out");
            string host = Path.Combine(Path.GetDirectoryName(typeof(DLNAHostTests).Assembly.Location), "..", "..", "stubs", "DLNAHost", "bin", "Release", "DLNAHost.exe");
            var start = new ProcessStartInfo("mono", "\"" + host + "\" \"" + save + "\" NMAKE \"" + MakeDescription(dir, "Light") + "\" \"" + MakeDescription(dir, "Fan") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(start))
            {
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
            foreach (string file in Directory.GetFiles(save, "*.*", SearchOption.AllDirectories))
                Assert.DoesNotContain("{{{", File.ReadAllText(file));
            string impl = File.ReadAllText(Path.Combine(save, "PowerManagement", "PowerManagement_Impl.c"));
            Assert.Single(Regex.Matches(impl, "void LightPM_Sample_Application_Setup"));
            Assert.Single(Regex.Matches(impl, "void FanPM_Sample_Application_Setup"));

            string project = File.ReadAllText(Path.Combine(save, "Project.txt"));
            Assert.Contains("SOURCE=.\\PowerManagement\\PowerManagement.c", project);
            Assert.Contains("/libpath:\"PowerManagement\\Pattern\\lib\\Release\\\"", project);
            Assert.DoesNotContain("/libpath:\"\"", project);
        }
    }
}
