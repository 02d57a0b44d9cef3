using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Intel.UPNP.RUI;
using RemoteUIClient;
using RemoteUIServer;
using Xunit;

namespace Tests.RemoteUI
{
    // The remote UI client (RemoteUIService and the program's MainForm) against the remote UI server stand-in.
    public class RemoteUITests
    {
        // Pumps the UI thread, where the service raises its events, until the condition holds (at most 10 s).
        internal static bool WaitFor(Func<bool> condition)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
                if (condition()) return true;
            }
            return false;
        }

        static bool Received(RemoteUIServerStandIn server, string line)
        {
            return server.Received.Contains(line);
        }

        [Fact]
        public void ChannelsConnectFramesInputAndDisconnect()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var surface = new Form { ClientSize = new Size(320, 240) })
            {
                IntPtr handle = surface.Handle;
                // The client starts before the server and keeps trying until the server is there.
                var service = new RemoteUIService(surface, "127.0.0.1", port, 2);
                int states = 0;
                service.OnStateChanged += delegate { states++; };
                Thread.Sleep(300);
                var server = new RemoteUIServerStandIn(port);
                try
                {
                    Assert.True(WaitFor(() => service.GetChannelList().Count == 2 && states > 0));
                    Assert.False(service.Connected);
                    var photos = (RemoteChannelInfo)service.GetChannelList()[1];
                    Assert.Equal("Photo Viewer", photos.Name);

                    string connections;
                    service.Connect("0," + photos.URI, out connections);
                    Assert.Equal("0," + photos.URI, connections);
                    // The server draws the connected UI in green, sent in PNG as asked.
                    Assert.True(WaitFor(() => service.Connected && service.FrameBuffer.GetPixel(5, 5).G > 80));
                    Assert.Equal(2, server.LastFrameEncoding);
                    Assert.Equal(photos.URI, ((RemoteConnectionInfo)service.GetConnectionsList()[0]).URI);

                    service.SendKeyPress(0x102e);
                    service.SendMouseDownInput(10, 20, 1);
                    Assert.True(WaitFor(() => Received(server, "KeyPress 0x102e") && Received(server, "MouseDown 10,20 button 1")));

                    service.Disconnect("0," + photos.URI, out connections);
                    Assert.Equal("0", connections);
                    Assert.True(WaitFor(() => !service.Connected));
                    server.AddChannel("Music", "rui://127.0.0.1/music");
                    Assert.True(WaitFor(() => service.GetChannelList().Count == 3 && service.GetChannelUpdateId() == 4));
                }
                finally
                {
                    service.Dispose();
                    server.Dispose();
                }
            }
        }

        [Fact]
        public void ServerMediaCommandsDriveThePlayerAndItsReportsGoBack()
        {
            string song = Path.Combine(Path.GetTempPath(), "rui-test-song.mp3");
            File.WriteAllText(song, "");
            // The program reads the server from its settings; without them it uses 127.0.0.1:4400.
            using (var server = new RemoteUIServerStandIn(4400))
            {
                // Closing the form disposes it, as in the program.
                var form = new MainForm(false);
                form.Show();
                var service = (RemoteUIService)typeof(MainForm).GetField("remotedSurface", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.True(WaitFor(() => service.GetChannelList().Count == 2));
                // Enter on the channel selector connects its first UI.
                form.MainForm_KeyDown(form, new KeyEventArgs(Keys.Enter));
                Assert.True(WaitFor(() => service.Connected));

                server.Play(1, song);
                Assert.True(WaitFor(() => Received(server, "MediaPlay type 1, state 2, " + song)));
                Assert.True(Received(server, "MediaPlayRate 2"));
                server.Volume(1, 50);
                Assert.True(WaitFor(() => Received(server, "MediaVolume mute True, volume 32750")));
                server.PlayRate(1001);
                Assert.True(WaitFor(() => Received(server, "MediaPlay type 1, state 1, " + song)));
                // A repaint reports the volume in the same scale as the volume command's report.
                server.Received.Clear();
                server.RequestRepaint();
                Assert.True(WaitFor(() => Received(server, "MediaVolume mute True, volume 32750")));
                // A file that is not there is a media error, reported as state -2.
                string missing = Path.Combine(Path.GetTempPath(), "rui-test-missing.mp3");
                server.Play(1, missing);
                Assert.True(WaitFor(() => Received(server, "MediaPlay type 1, state -2, " + missing)));
                form.Close();
            }
        }
    }
}
