/*
 * Checks the updater program end to end: an in-memory zip of four entries is served once over HTTP
 * on a loopback port, a copy of sleep runs under a unique name, and AppUpdate.exe is started under
 * mono with one pipe-separated argument. The assertions then expect the updater to exit, end that
 * process, unpack every entry flat into the destination, leave no package file behind and remove
 * today's updates folder beside it. The finally block kills whatever still runs and deletes the
 * work folder.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Ionic.Zip;
using Xunit;

namespace MIRETOR.Tests
{
    public class AppUpdateTests
    {
        [Fact]
        public void Updater_DownloadsUnzipsCopiesAndClearsItsFolder()
        {
            string work = Path.Combine(Path.GetTempPath(), "appupd_" + Guid.NewGuid().ToString("N"));
            string dest = Path.Combine(work, "dest");
            Directory.CreateDirectory(dest);

            byte[] zipBytes;
            using (ZipFile zip = new ZipFile())
            using (MemoryStream ms = new MemoryStream())
            {
                zip.AddEntry("a.txt", "one");
                zip.AddEntry("b.txt", "two");
                zip.AddEntry("c.cfg", "three");
                zip.AddEntry("lib/d.dll", "four");
                zip.Save(ms);
                zipBytes = ms.ToArray();
            }

            // Binding port 0 lets the system pick a free port, which is read and released so the
            // HttpListener below can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Answers exactly one request, whatever its path, with the zip bytes; a second
            // download would get no reply.
            Task.Run(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                ctx.Response.ContentLength64 = zipBytes.Length;
                ctx.Response.OutputStream.Write(zipBytes, 0, zipBytes.Length);
                ctx.Response.Close();
            });

            // a process with a unique name for the updater to end first
            string fakeExe = Path.Combine(work, "appupdfake");
            // The copy runs as appupdfake, so the updater can find it by that name, and 120
            // seconds outlasts every wait below.
            File.Copy("/bin/sleep", fakeExe);
            Process fake = Process.Start(new ProcessStartInfo(fakeExe, "120") { UseShellExecute = false });

            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            // Keys and values alternate between '|' separators; the destination ends with '/' and
            // postProcess has an empty value.
            string arg = "|URL|http://127.0.0.1:" + port + "/|downloadFile|pkg.zip|destinationFolder|" + dest + "/|processToEnd|appupdfake|postProcess|";
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(baseDir, "AppUpdate.exe") + "\" \"" + arg + "\"");
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";

            Process updater = Process.Start(psi);
            try
            {
                // A modal error box would keep the updater open until this 60-second limit runs
                // out.
                Assert.True(updater.WaitForExit(60000), "AppUpdate did not close (error MessageBox?)");
                Assert.True(fake.WaitForExit(5000), "processToEnd was not ended");
                Assert.Equal("one", File.ReadAllText(Path.Combine(dest, "a.txt")));
                Assert.Equal("two", File.ReadAllText(Path.Combine(dest, "b.txt")));
                Assert.Equal("three", File.ReadAllText(Path.Combine(dest, "c.cfg")));
                // The entry lib/d.dll is expected at the destination's top level, not in a lib
                // subfolder.
                Assert.Equal("four", File.ReadAllText(Path.Combine(dest, "d.dll")));
                Assert.False(File.Exists(Path.Combine(dest, "pkg.zip")));
                Assert.False(Directory.Exists(Path.Combine(baseDir, "updates", DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture))));
            }
            finally
            {
                // Runs even after a failed assertion, so no sleep copy is left running for its
                // full 120 seconds.
                if (!updater.HasExited) updater.Kill();
                if (!fake.HasExited) fake.Kill();
                listener.Close();
                Directory.Delete(work, true);
            }
        }
    }
}
