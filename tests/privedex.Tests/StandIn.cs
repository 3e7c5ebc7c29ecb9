using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace privedex.Tests
{
    /// <summary>
    /// Starts a stand-in script of stubs/ with the given arguments and stops it on Dispose.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        public static readonly string Root = FindRoot();
        private readonly Process _process;

        public StandIn(string script, string arguments, string waitForFile = null)
        {
            _process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", script) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // At most 100 checks 50 ms apart, about five seconds; the constructor returns quietly
            // even if the file never appears, and without waitForFile it does not wait at all.
            for (int i = 0; i < 100 && waitForFile != null && !File.Exists(waitForFile); i++)
                Thread.Sleep(50);
        }

        /// <summary>
        /// The NKM device stand-in on a pty of its own, with Settings.DevicePort pointed at it.
        /// </summary>
        public static StandIn Device(string arguments = "")
        {
            string port = Path.Combine(Path.GetTempPath(), "nkm-test-" + Guid.NewGuid().ToString("N"));
            var device = new StandIn("nkm-device/nkm_device.py", "--port " + port + " --seed 1 " + arguments, port);
            device.Port = port;
            Properties.Settings.Default["DevicePort"] = port;
            return device;
        }

        /// <summary>
        /// The tachograph card stand-in in vpcd's reader, once pcscd sees it there.
        /// </summary>
        public static StandIn Card(string arguments = "")
        {
            var card = new StandIn("tachograph-card/tachograph_card.py", arguments);
            // The first line the script writes signals it reached vpcd's reader; its text is
            // ignored, and the limit is 15 seconds.
            if (!card._process.StandardOutput.ReadLineAsync().Wait(15000))
            {
                card.Dispose();
                throw new TimeoutException("The card stand-in did not reach vpcd's reader.");
            }
            if (!ReaderHasCard(true))
            {
                card.Dispose();
                throw new TimeoutException("pcscd does not see the card stand-in.");
            }
            // Tells Dispose to wait until pcscd sees no card, so the next test does not start
            // against a stale card.
            card._card = true;
            return card;
        }

        private bool _card;

        /// <summary>
        /// Waits until pcscd sees a card in a reader, or none in any.
        /// </summary>
        private static bool ReaderHasCard(bool present)
        {
            var manager = new SmartCard.PCSC.Native.PCSCReadersManager();
            try
            {
                // Up to 100 checks 100 ms apart, about ten seconds; Card turns false into an
                // exception while Dispose ignores it.
                for (int i = 0; i < 100; i++, Thread.Sleep(100))
                {
                    manager.EstablishContext(SmartCard.PCSC.READERSCONTEXTSCOPE.SCOPE_USER);
                    bool any = false;
                    // any becomes true if at least one reader reports STATE_PRESENT; with no
                    // readers it stays false, which satisfies a wait for absence.
                    foreach (SmartCard.PCSC.ISCard reader in manager)
                        any |= (reader.GetState(false) & (uint)SmartCard.PCSC.SCARDREADERSTATE.STATE_PRESENT) != 0;
                    if (any == present)
                        return true;
                }
                return false;
            }
            finally
            {
                manager.ReleaseContext();
            }

        }

        public string Port { get; private set; }

        /// <summary>
        /// Pumps the form's messages until the condition holds or the time runs out.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked before each pump, so one already true returns at once;
            // DoEvents lets the form under test run its messages on this thread.
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            // The process must be gone before the reader check and the port file deletion.
            _process.WaitForExit();
            if (_card)
                ReaderHasCard(false);
            if (Port != null && File.Exists(Port))
                File.Delete(Port);
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' folder until one holds privedex.sln.
            while (!File.Exists(Path.Combine(dir.FullName, "privedex.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
