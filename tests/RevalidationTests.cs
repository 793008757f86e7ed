/*
 * Drives the revalidation form and the refund sector form through their named controls against
 * canned terminal screens, then checks the entries sent and the message texts raised. Each
 * revalidation run sits inside Terminal.WithScreens, which writes the Booking screens as files
 * into a new temp folder, points the TerminalScreens variable at it, and returns the lines of its
 * _entries.log. Tests find controls through Find and tick grid rows through Tick, so button clicks
 * run against rows the test chose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MIRETOR.Refund;
using ReValidate;
using Xunit;

namespace MIRETOR.Tests
{
    public class RevalidationTests
    {
        /// <summary>
        /// Invariant culture keeps the month abbreviation English on any machine. Being 30 days
        /// ahead keeps every coupon's flight in the future.
        /// </summary>
        static readonly string Flight = DateTime.Today.AddDays(30).ToString("ddMMM", CultureInfo.InvariantCulture).ToUpperInvariant();
        /// <summary>
        /// Same pattern as Flight plus a two-digit year, ten days back, for the ticket's ISSUED
        /// line.
        /// </summary>
        static readonly string Issued = DateTime.Today.AddDays(-10).ToString("ddMMMyy", CultureInfo.InvariantCulture).ToUpperInvariant();

        /// <summary>A booking with two tickets: *HTE lists both, *TE shows the second one's three open coupons.</summary>
        static Dictionary<string, string[]> Booking()
        {
            // On each coupon line the fare basis starts at column 42 and the coupon number at
            // column 61 (42 + 19). The line below each coupon puts NVB at column 40.
            return new Dictionary<string, string[]>
            {
                ["_HTE"] = new[] { "ELECTRONIC TICKET LIST", "   NBR  TICKET NUMBER    NAME", ">*TE001 0981234567890    SHARMA/RAHUL", ">*TE002 0981234567891    SHARMA/PRIYA", "END OF LIST" },
                ["_N"] = new[] { " 1.1SHARMA/RAHUL", " 2.1SHARMA/PRIYA" },
                ["_IA"] = new[] { " 1. AI  864 Y " + Flight + " BOMDEL HK2  0930  1140 O*", " 2. AI  665 Y " + Flight + " DELCCU HK2  1500  1710 O*", " 3. AI  771 Y " + Flight + " CCUBOM HK2  1900  2110 O*" },
                ["_TE_0981234567891"] = new[] {
                    "TKT: 098 1234 567891     NAME: SHARMA/PRIYA",
                    "ISSUED: " + Issued + "  FOP:CASH",
                    "   USE  CR FLT  CLS  DATE BRDOFF TIME  ST F/B        FARE   CPN",
                    ("   OPEN AI 864  Y   " + Flight + " BOMDEL  0930").PadRight(42) + "YOW".PadRight(19) + "1",
                    new string(' ', 40) + "NVB" + Flight + "    NVA" + Flight,
                    ("   OPEN AI 665  Y   " + Flight + " DELCCU  1500").PadRight(42) + "YOW".PadRight(19) + "2",
                    new string(' ', 40) + "NVB" + Flight + "    NVA" + Flight,
                    ("   OPEN AI 771  Y   " + Flight + " CCUBOM  1900").PadRight(42) + "YOW".PadRight(19) + "3",
                    new string(' ', 40) + "NVB" + Flight + "    NVA" + Flight,
                    "FARE INR 10000",
                    "END" },
                ["TKRETS"] = new[] { "REVALIDATION ACCEPTED" },
            };
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested containers too; Single throws when no control or more than one
            // control has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        static void Tick(DataGridView grid, int row)
        {
            // Makes the row current before setting its first cell, the tick column in both grids,
            // to true.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.Rows[row].Cells[0].Value = true;
        }

        [Fact]
        public void RevalidatesTheChosenCouponOfTheChosenTicketOntoTheChosenSegment()
        {
            var boxes = new List<string>();
            string[] entries = Terminal.WithScreens(Booking(), () =>
            {
                using (var form = new frmRevalidation())
                {
                    // Showing the form must raise no message box.
                    Assert.Empty(Dialogs.Run(() => form.Show()));
                    var tickets = Find<ComboBox>(form, "cmbTicket");
                    // several tickets: each item is number~name, so the number goes into *TE/
                    Assert.Equal(new[] { "0981234567890~SHARMA/RAHUL", "0981234567891~SHARMA/PRIYA" }, tickets.Items.Cast<string>());
                    // Index 1 is the second ticket, the only one with a _TE screen.
                    tickets.SelectedIndex = 1;
                    Assert.Empty(Dialogs.Run(() => Find<Button>(form, "btnShow").PerformClick()));

                    var coupons = Find<DataGridView>(form, "grdRevalidate");
                    var segments = Find<DataGridView>(form, "grdSegment");
                    // Three coupons come from the ticket screen and three segments from _IA.
                    Assert.Equal(3, coupons.Rows.Count);
                    Assert.Equal(3, segments.Rows.Count);
                    Assert.Equal("ADT", Find<TextBox>(form, "txtPaxType").Text);
                    // Mono draws no text in a row lower than the 12 pt line: the carrier "AI" must show.
                    using (var shot = new Bitmap(coupons.Width, coupons.Height))
                    {
                        coupons.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                        // Column 2 of row 0 is the cell checked for the carrier.
                        Rectangle cell = coupons.GetCellDisplayRectangle(2, 0, false);
                        // A pixel darker than brightness 0.3 counts as drawn text; both ranges
                        // leave out the cell's last pixel column and row.
                        Assert.True(Enumerable.Range(cell.X, cell.Width - 1).Any(x => Enumerable.Range(cell.Y, cell.Height - 1).Any(y => shot.GetPixel(x, y).GetBrightness() < 0.3)));
                    }
                    // Row 1 is coupon 2, flight 665 DELCCU.
                    Tick(coupons, 1);   // the itinerary narrows to coupon 2's flight
                    // Only the matching DELCCU segment stays listed.
                    Assert.Equal(1, segments.Rows.Count);
                    Tick(segments, 0);
                    boxes.AddRange(Dialogs.Run(() => Find<Button>(form, "btnRevalidate").PerformClick()));
                }
            });

            // Expected dates carry a year, unlike Flight.
            string date = DateTime.Today.AddDays(30).ToString("ddMMMyy");
            Assert.Contains("*TE/0981234567891", entries);
            // The entry names the ticket, coupon 2 and the flight date in both NVB and NVA.
            Assert.Contains("TKRETS2/TN0981234567891/C2/NVB" + date + "/NVA" + date, entries);
            // The answer screen's text comes back prefixed "MIRETOR: " and ends with a newline.
            Assert.Equal(new[] { "MIRETOR: REVALIDATION ACCEPTED" + Environment.NewLine }, boxes);
        }

        [Fact]
        public void AsksForTicketCouponAndSectorAndTheSectorFormForValidCardDetails()
        {
            var boxes = new List<string>();
            string[] entries = Terminal.WithScreens(Booking(), () =>
            {
                using (var form = new frmRevalidation())
                {
                    form.Show();
                    // With no ticket list, btnShow has no ticket to use and raises the first
                    // message.
                    Find<ComboBox>(form, "cmbTicket").DataSource = null;
                    boxes.AddRange(Dialogs.Run(() => Find<Button>(form, "btnShow").PerformClick()));
                    // Refresh reloads the ticket list so index 1 exists again.
                    Find<Button>(form, "btnRefresh").PerformClick();
                    Find<ComboBox>(form, "cmbTicket").SelectedIndex = 1;
                    Find<Button>(form, "btnShow").PerformClick();
                    // No coupon is ticked yet, so this raises the second message.
                    boxes.AddRange(Dialogs.Run(() => Find<Button>(form, "btnRevalidate").PerformClick()));
                    Tick(Find<DataGridView>(form, "grdRevalidate"), 0);
                    // A coupon is ticked but no segment, so this raises the third message.
                    boxes.AddRange(Dialogs.Run(() => Find<Button>(form, "btnRevalidate").PerformClick()));
                }
            });
            // Substring drops everything up to ": ", leaving only the message text; the three must
            // come in this order.
            Assert.Equal(new[] { "Please Select Ticket", "Please Select Ticketed Segment", "Please Select Sector " }, boxes.Select(b => b.Substring(b.IndexOf(": ") + 2)));
            // None of the failed attempts may reach the terminal.
            Assert.DoesNotContain(entries, e => e.StartsWith("TKRETS"));

            var sectors = new DataTable();
            sectors.Columns.Add("Sector");
            sectors.Rows.Add("BOM-DEL");
            using (var form = new frmRefundTicketSector(sectors))
            {
                form.Show();
                Assert.Equal("BOM-DEL", Find<DataGridView>(form, "grdSector").Rows[0].Cells[0].Value);
                var cards = new List<string>();
                // Each pair breaks one card rule, in the order of the expected messages. The
                // 15-digit number fails the length rule and the 16-digit one passes, so the last
                // pair adds nothing.
                foreach (var card in new[] { new[] { "", "4111111111111111" }, new[] { "V1", "4111111111111111" }, new[] { "VIS", "4111111111111111" },
                                             new[] { "VI", "" }, new[] { "VI", "4111-1111" }, new[] { "VI", "411111111111111" }, new[] { "VI", "4111111111111111" } })
                {
                    Find<TextBox>(form, "txtOrgFopCCCode").Text = card[0];
                    Find<TextBox>(form, "txtOrgFopCardNo").Text = card[1];
                    // btnClose runs the card checks.
                    cards.AddRange(Dialogs.Run(() => Find<Button>(form, "btnClose").PerformClick()));
                }
                Assert.Equal(new[] { "CC Code should not be Blank", "CC Code should be Alphabatic", "CC Code length should be 2", "cardno should not be Blank",
                                     "cardno should be Numeric", "cardno length should be greater than 15 and less than 19" }, cards.Select(b => b.Substring(b.IndexOf(": ") + 2)));
            }
        }
    }
}
