/*
 * Checks the logging classes in four ways: a written line reaches LogEvent, loggers with any
 * module name write log.txt in the working folder, size rotation moves the log into log_.txt, and
 * writing recovers after a failure. The file tests run in a temporary working folder of their own
 * and poll the file until the text appears.
 */
using System;
using System.IO;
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
            // The test waits up to five seconds for the event rather than assuming it has fired
            // once Write returns.
            var done = new ManualResetEvent(false);
            log.LogEvent += line => { seen = line; done.Set(); };
            log.Write("hello from the test");
            Assert.True(done.WaitOne(5000));
            // Only the end is checked, as the line handed over may carry text before the message.
            Assert.EndsWith("hello from the test", seen);
        }

        // The loggers write log.txt in the working folder: each case runs in a folder of its own.
        private static void InTempFolder(Action test)
        {
            string old = Environment.CurrentDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "zwave-log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            try { test(); }
            finally
            {
                // The old folder is restored before the delete, so the folder being removed is no
                // longer the working one.
                Environment.CurrentDirectory = old;
                Directory.Delete(folder, true);
            }
        }

        private static bool FileHolds(string file, string text)
        {
            for (DateTime end = DateTime.Now.AddSeconds(5); DateTime.Now < end; Thread.Sleep(20))
            {
                // A read while the logger holds the file can throw IOException; that attempt is
                // dropped and polling goes on.
                try { if (File.Exists(file) && File.ReadAllText(file).Contains(text)) return true; }
                catch (IOException) { }
            }
            return false;
        }

        [Fact]
        public void EveryModuleLoggerWritesTheLogFile()
        {
            InTempFolder(() =>
            {
                ZWaveLogging.GetInstance("first-" + Guid.NewGuid());
                ZWaveLogging.GetInstance("second-" + Guid.NewGuid()).Write("from the second module");
                Assert.True(FileHolds("log.txt", "from the second module"));
            });
        }

        [Fact]
        public void RotationKeepsTheFullLogWhenAnOlderBackupIsThere()
        {
            InTempFolder(() =>
            {
                // With a one-byte limit each later write finds log.txt over size. By the third
                // write, log_.txt already holds an older backup, and it must be replaced by the
                // log holding "second".
                var log = new ZWaveLogging { LogMaxSize = 1 };
                log.Write("first");
                log.Write("second");
                log.Write("third");
                Assert.True(FileHolds("log.txt", "third"));
                Assert.Contains("second", File.ReadAllText("log_.txt"));

                // A second logger class rotates in the same folder, over the log_.txt left by the
                // first.
                var ertt = new global::ZWaveERTT.Form1.Logging { LogMaxSize = 1 };
                ertt.Write("fourth");
                ertt.Write("fifth");
                Assert.True(FileHolds("log.txt", "fifth"));
                Assert.Contains("fourth", File.ReadAllText("log_.txt"));
            });
        }

        [Fact]
        public void AFailedWriteLosesThatLineOnly()
        {
            InTempFolder(() =>
            {
                var log = new ZWaveLogging();
                string seen = null;
                log.LogEvent += line => seen = line;
                // A folder named log.txt makes writing the file fail. LogEvent still gets the
                // line, and the next write after the folder is gone must reach the file.
                Directory.CreateDirectory("log.txt");
                log.Write("lost");
                Assert.True(SpinWait.SpinUntil(() => seen != null, 5000));
                Directory.Delete("log.txt");
                log.Write("kept");
                Assert.True(FileHolds("log.txt", "kept"));
            });
        }
    }
}
