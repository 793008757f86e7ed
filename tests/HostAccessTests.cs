/*
 * Calls the terminal library as the program does, with each test answering from its own screen
 * folder. The constructor creates the folder and names it in the TerminalScreens environment
 * variable, and Dispose clears the variable and deletes the folder. The variable belongs to the
 * whole process, and the suite turns off parallel test runs. One test counts response-change
 * callbacks while a handler is attached, and the other drives clsFP's private methods by
 * reflection over a two-page ticket list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using HostAccess;
using Xunit;

namespace MIRETOR.Tests
{
    /// <summary>
    /// The reservation-terminal stand-in (stubs/HostAccess) as the program uses it. Each test
    /// answers from its own screen folder, named by the TerminalScreens environment variable.
    /// </summary>
    public class HostAccessTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so the folder name has no
        /// separators.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "screens-" + Guid.NewGuid().ToString("N"));

        public HostAccessTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("TerminalScreens", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TerminalScreens", null);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ResponseChangeHandlerIsCalledAfterEntryUntilRemoved()
        {
            TerminalEmulationClass te = new TerminalEmulationClass();
            // The event is reached through the interface's explicit add_ and remove_ methods.
            _ITerminalEmulationEvents_Event events = te;
            int calls = 0;
            _ITerminalEmulationEvents_OnResponseChangeEventHandler handler = () => calls++;

            events.add_OnResponseChange(handler);
            // One entry while subscribed raises the count to 1; after removal a second entry
            // leaves it at 1.
            te.MakeEntry("<FORMAT>QCA</FORMAT>");
            Assert.Equal(1, calls);

            events.remove_OnResponseChange(handler);
            te.MakeEntry("<FORMAT>QCA</FORMAT>");
            Assert.Equal(1, calls);
            te.Close();
        }

        [Fact]
        public void ClsFPReadsMultiPageScreenWithFillInFields()
        {
            // The file _HTE.txt answers the entry *HTE, with '*' written as '_' in the file name.
            File.WriteAllLines(Path.Combine(folder, "_HTE.txt"), new[]
            {
                "TICKET LIST ·.....",
                "NO      TICKET NUMBER    NAME",
                "  1.    1761234567890    SMITH/JOHN MR",
                ")",
                "  2.    1761234567891    SMITH/JANE MRS",
                "END OF LIST",
            });

            // clsFP sends *HTE, follows the ")" line with MR and stops at the end-of-screen line.
            List<string> tickets = (List<string>)CallFP("GetTotTkt");
            // Each ticket comes back as "number~name", and the ")" and "END OF LIST" lines are not
            // taken as tickets.
            Assert.Equal(new[] { "1761234567890~SMITH/JOHN MR", "1761234567891~SMITH/JANE MRS" }, tickets);

            // The fill-in field comes back as the same '·' after clsFP's TABSTOP patch.
            string screen = (string)CallFP("SendCommandAndGetRefundResult", "*HTE");
            // Screen lines are joined with CRLF, including one after the last line.
            Assert.StartsWith("TICKET LIST ·.....\r\n", screen);
            Assert.EndsWith("SMITH/JANE MRS\r\nEND OF LIST\r\n", screen);

            // _entries.log holds one line per entry sent: each of the two reads sends *HTE and
            // then MR for the second page.
            Assert.Equal(new[] { "*HTE", "MR", "*HTE", "MR" }, File.ReadAllLines(Path.Combine(folder, "_entries.log")));
        }

        private static object CallFP(string method, params object[] args)
        {
            // The lookup is by name alone among non-public static methods, and a failure inside
            // the call arrives wrapped in TargetInvocationException.
            return typeof(clsFP).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }
    }
}
