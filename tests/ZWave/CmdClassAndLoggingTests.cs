using System.Threading;
using Pridevex.ZWave.Logging;
using Xunit;

namespace Tests.ZWave
{
    public class CmdClassAndLoggingTests
    {
        [Fact]
        public void LoggingHandsEachLineToTheLogEventHandler()
        {
            var log = new ZWaveLogging();
            string seen = null;
            var done = new ManualResetEvent(false);
            log.LogEvent += line => { seen = line; done.Set(); };
            // LogEvent may be raised on another thread, hence the wait. EndsWith allows a prefix
            // on the line.
            log.Write("hello from the test");
            Assert.True(done.WaitOne(5000));
            Assert.EndsWith("hello from the test", seen);
        }
    }
}
