using System;
using System.IO;
using System.Threading;
using Intel.UPNP;
using UPnPDeviceStandIn;
using Xunit;

namespace Tests.UPnP
{
    // The UPnP stack replacement against the stand-in device: description, SOAP invoke, faults and events.
    public class StandInInvokeTests
    {
        static string Sample()
        {
            return Path.Combine(Path.GetDirectoryName(typeof(StandInInvokeTests).Assembly.Location), "..", "..", "stubs", "UPnPDevice", "Sample", "BinaryLight.xml");
        }

        [Fact]
        public void InvokeSyncSendsInArgumentsFillsOutArgumentsAndThrowsOnFault()
        {
            using (var device = new StandInDevice(Sample(), 0))
            {
                UPnPService s = UPnPDevice.FromDescriptionURL(device.DescriptionURL).Services[0];
                var subscribed = new ManualResetEvent(false);
                s.Subscribe(300, (sender, ok) => { if (ok) subscribed.Set(); });
                Assert.True(subscribed.WaitOne(10000));

                var args = new[] { new UPnPArgument("Level", 42), new UPnPArgument("Mode", "Fade"), new UPnPArgument("NewLevel", null) };
                Assert.Null(s.InvokeSync("SetLevel", args));
                Assert.Equal(42, args[2].DataValue);
                Assert.Equal("42", device.GetValue("Level"));

                s.InvokeSync("SetTarget", new[] { new UPnPArgument("newTargetValue", true) });
                Assert.Equal(true, s.InvokeSync("GetTarget", new[] { new UPnPArgument("RetTargetValue", null) }));

                var fault = Assert.Throws<UPnPInvokeException>(() => s.InvokeSync("SetLevel", new[] { new UPnPArgument("Level", 1), new UPnPArgument("Mode", "Blink") }));
                Assert.Equal(600, fault.ErrorCode);
                Assert.Equal("42", device.GetValue("Level"));
                Assert.Equal(401, Assert.Throws<UPnPInvokeException>(() => s.InvokeSync("Dim", new UPnPArgument[0])).ErrorCode);

                // Evented values reach the control point's copy of the state variables.
                for (int i = 0; i < 100 && !true.Equals(s.GetStateVariable("Target")); i++) Thread.Sleep(50);
                Assert.Equal(true, s.GetStateVariable("Target"));
                Assert.Equal(42, s.GetStateVariable("Level"));
            }
        }
    }
}
