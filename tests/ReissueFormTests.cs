using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MIRETOR.Tests
{
    public class ReissueFormTests
    {
        static object Member(object form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Call(object form, string name, params object[] args)
        {
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        [Fact]
        public void OpensOnTheTicketStepListsTheTicketsAndNextGoesToTheFarePreview()
        {
            string folder = Path.Combine(Path.GetTempPath(), "reissue_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var screens = new Dictionary<string, string[]>
            {
                { "QCA", new[] { "QCA - 7ZZ9 QUEUE COUNT ALL QUEUES" } },
                { "_R", new[] { "ABC123/AB 7ZZ9  AG 12345678 15JAN" } },
                { "_HTE", new[] { "TICKET LIST", "NO      TICKET NUMBER    NAME",
                    "  1.    1761234567890    SMITH/JOHN MR", "  2.    1761234567891    SMITH/JANE MRS", "END OF LIST" } },
                { "_N", new[] { " 1.1SMITH/JOHN MR", " 2.1SMITH/JANE MRS" } },
                { "_IA", new[] { " 1. AI  101 Y  15MAR DELBOM HK1  0900  1100  O*" } },
                { "_TE_1761234567890", new[] {
                    "TKT: 176 1234 567890     NAME: SMITH/JOHN MR",
                    "ISSUED: 10JAN25              CASH",
                    "PSEUDO: 7ZZ9  PLATING CARRIER: AI",
                    "   OPEN AI  101  Y  15MAR DELBOM  0900    Y".PadRight(61) + "1",
                    "FARE INR  10000  TAX 500YQ",
                    "TOTAL INR  10500",
                    "   NONREF",
                    "DEL AI BOM10000INR10000END",
                    "RLOC 1G ABC123    AI XYZ789",
                    "END" } },
                { "OP_W_", new[] { "OP/W*", "DEL  N000001  AG/ 7ZZ9  ACTIVE" } },
            };
            foreach (var screen in screens)
                File.WriteAllLines(Path.Combine(folder, screen.Key + ".txt"), screen.Value);
            string before = Environment.GetEnvironmentVariable("TerminalScreens");
            Environment.SetEnvironmentVariable("TerminalScreens", folder);
            try
            {
                var form = new global::ReIssue.frmReissue();
                var boxes = Dialogs.Run(() =>
                {
                    form.Show();

                    var tabs = (TabControl)Member(form, "tbReIssueTicket");
                    Assert.Equal("Tickets", Member(form, "mTktTypeSelected"));
                    Assert.Same(Member(form, "TbTicket"), tabs.SelectedTab);
                    var tickets = ((ComboBox)Member(form, "cmbTicket")).Items.Cast<object>().Select(Convert.ToString).ToList();
                    Assert.Contains(tickets, t => t.StartsWith("1761234567890"));
                    Assert.Contains(tickets, t => t.StartsWith("1761234567891"));

                    // The ticket is bound as picking it does, without the coupon-status question.
                    Call(form, "BindSegment", "1761234567890");
                    ((DataGridView)Member(form, "grdFQ")).Rows[0].Cells[0].Value = true;
                    ((CheckBox)Member(form, "chkCmdPreview")).Checked = true;
                    Call(form, "btnTktNext_Click", form, EventArgs.Empty);

                    Assert.Equal("Fare Preview", Member(form, "mTktTypeSelected"));
                    Assert.Same(Member(form, "tbFarePreview"), tabs.SelectedTab);
                    Assert.DoesNotContain(Member(form, "TbTicket"), tabs.TabPages.Cast<TabPage>());
                    Assert.StartsWith("FQP1/S1", Convert.ToString(((DataGridView)Member(form, "grdFarePreview")).Rows[0].Cells[1].Value));
                    form.Close();
                });
                Assert.Empty(boxes);
                Assert.Contains("OP/W*", File.ReadAllLines(Path.Combine(folder, "_entries.log")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TerminalScreens", before);
                Directory.Delete(folder, true);
            }
        }
    }
}
