/*
 * Calls the RemoteInput service of a UPnP device described by an XML file, through the
 * RemoteUPnPInputControlPoint wrapper. Actions are called in three forms: blocking Sync_ calls, a
 * call with a per-call callback and tag, and a call whose result arrives through the OnResult_
 * event. The device's evented values reach the control point's properties only after the
 * subscription is confirmed.
 */
using System;
using System.IO;
using System.Threading;
using Intel.UPNP;
using Intel.UPNP.RUI;
using UPnPDeviceStandIn;
using Xunit;

namespace Tests.RemoteUI
{
    // RemoteUPnPInputControlPoint against the stand-in UPnP device serving 010's RemoteInput service.
    public class RemoteInputControlPointTests
    {
        [Fact]
        public void ActionsInTheirSyncCallbackAndEventFormsAndSubscription()
        {
            // The description is found two directories above the directory of the test assembly.
            string description = Path.Combine(Path.GetDirectoryName(typeof(RemoteInputControlPointTests).Assembly.Location), "..", "..", "010_IntelUPNPRUI", "RemoteInput", "RemoteInputDevice.xml");
            using (var device = new StandInDevice(description, 0))
            {
                // The device description is fetched from the served URL, and the control point
                // wraps its first service.
                var cp = new RemoteUPnPInputControlPoint(UPnPDevice.FromDescriptionURL(device.DescriptionURL).Services[0]);
                Assert.Equal(1.0, cp.VERSION);
                Assert.True(cp.HasAction_InputMouseMove && cp.HasStateVariable_KeyCode);
                var subscribed = new ManualResetEvent(false);
                cp.OnSubscribe += (sender, ok) => { if (ok) subscribed.Set(); };
                // OnSubscribe reports success through its second argument. The test waits up to 10
                // s for success before it relies on events.
                cp._subscribe(300);
                Assert.True(subscribed.WaitOne(10000));

                // Sync_ calls block until the device answers, so its values can be read at once.
                cp.Sync_InputKeyPress(65);
                cp.Sync_InputMouseDown(10, 20, 1);
                Assert.Equal("65", device.GetValue("KeyCode"));
                Assert.Equal("20", device.GetValue("MousePositionY"));
                string setup;
                cp.Sync_GetInputSetup(out setup);
                Assert.Equal("Keyboard,Mouse", setup);

                var done = new ManualResetEvent(false);
                int reported = 0;
                object tag = null;
                cp.InputKeyUp(66, "tag", (sender, key, e, t) => { reported = key; tag = t; done.Set(); });
                Assert.True(done.WaitOne(10000));
                Assert.Equal(66, reported);
                Assert.Equal("tag", tag);

                // Without a callback the result comes through the OnResult_ event.
                done.Reset();
                // 7 × 1000 + 8 = 7008 records both coordinates in one number.
                RemoteUPnPInputControlPoint.Delegate_OnResult_InputMouseMove moved = (sender, x, y, e, t) => { reported = x * 1000 + y; done.Set(); };
                cp.OnResult_InputMouseMove += moved;
                cp.InputMouseMove(7, 8);
                Assert.True(done.WaitOne(10000));
                Assert.Equal(7008, reported);

                // The evented values reach the control point's state variables.
                for (int i = 0; i < 100 && cp.MousePositionX != 7; i++) Thread.Sleep(50);
                Assert.Equal(7, cp.MousePositionX);
                Assert.Equal(66, cp.KeyCode);
                cp.Dispose();
            }
        }
    }
}
