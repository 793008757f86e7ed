using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MIRETOR.Tests
{
    public class ProgramTests
    {
        static void Main(params string[] args)
        {
            WindowsFormsSynchronizationContext.AutoInstall = true; // as in a new process
            typeof(clsCommon).Assembly.GetType("MIRETOR.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { args });
        }

        [Fact]
        public void StartWithTicketArgumentsStopsAtTheLicenceRefusal()
        {
            StandIn.ServiceStandIn.Start();
            bool formOpened = false;
            var boxes = Dialogs.Run(() => Main("TICKETNO=0981234567890&PNR=ABC123&APPTYPE=REISSUE&CLIENT=ACME&PCC=7AB1"),
                f => formOpened = true);

            Assert.NotEmpty(boxes);
            Assert.False(formOpened);
        }

        [Fact]
        public void StartWithoutArgumentsShowsOptionsWhoseChoicesRefuseAndASecondStartEndsAtOnce()
        {
            StandIn.ServiceStandIn.Start();
            int options = 0; // 0 not yet clicked, 1 clicking, 2 done
            bool replied = false;
            var others = new List<string>();
            var boxes = Dialogs.Run(() => Main(), f =>
            {
                if (!(f is frmOptions)) { others.Add(f.GetType().Name); return true; }
                if (options == 0)
                {
                    // A choice's service call waits on this thread, and Mono's HttpWebRequest hands
                    // its reply on through this thread's synchronization context: what is posted
                    // there has to run meanwhile.
                    var reply = new ManualResetEvent(false);
                    SynchronizationContext.Current.Post(_ => reply.Set(), null);
                    replied = reply.WaitOne(5000);
                    // Posted, not run in the tick: the timer does not tick again while its
                    // own handler runs, and it has to close the refusals.
                    options = 1;
                    f.BeginInvoke((Action)(() =>
                    {
                        foreach (var name in new[] { "btnReissue", "btnRevalidation" })
                        {
                            var b = (Button)f.Controls.Find(name, false).Single();
                            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
                        }
                        options = 2;
                    }));
                }
                return options == 2;
            });

            Assert.Equal(2, options);
            Assert.True(replied);
            Assert.Empty(others);
            Assert.True(boxes.Count >= 2);

            // The first start still holds the single-instance mutex: a second one ends at once.
            options = 0;
            Dialogs.Run(() => Main(), f => { others.Add(f.GetType().Name); return true; });
            Assert.Empty(others);
        }

        [Fact]
        public void TheUpdaterIsBuiltBesideTheProgram()
        {
            // clsCommon.IntializeApplication starts AppUpdate.exe from MIRETOR.exe's folder.
            char sep = Path.DirectorySeparatorChar;
            string output = AppDomain.CurrentDomain.BaseDirectory.Replace(sep + "tests" + sep, sep + "003_MIRETOR" + sep);
            Assert.True(File.Exists(Path.Combine(output, "MIRETOR.exe")));
            Assert.True(File.Exists(Path.Combine(output, "AppUpdate.exe")));
        }
    }
}
