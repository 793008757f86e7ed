/*
 * Reconciles tax rows in the grdAddRemoveTaxes grid, which pairs fare-quote and ticketed amounts
 * per tax code, and rolls them into the grdTaxFare summary grid. GSTCalGrid folds the F2, G1 and
 * JN codes into a single K3 row when one side carries K3 and the other carries the three parts, or
 * when both carry the parts. It writes both amounts and their difference into that row and deletes
 * the part rows. CalculateTotalTax sums the grid's columns into the TotalTaxes and Total rows of
 * grdTaxFare, and GetFQTktTax reads each grid row back into a Tax keeping the larger amount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MIRETOR;
namespace ReIssue
{
    public partial class frmReissue : Form
    {
        /// <summary>
        /// Three cases are handled: ticketed side has F2, G1 and JN while the fare quote has K3;
        /// both sides have all three parts; or only the fare quote has the parts while the ticket
        /// has K3. Any other mix of codes leaves the grid untouched.
        /// </summary>
        private void GSTCalGrid(List<Tax> lstFQTax, List<Tax> lstTktTax)
        {
            double diff = 0;
            try
            {
                // Each level needs one more code on the ticketed list, so all of F2, G1 and JN
                // must be present before either inner case runs.
                if (lstTktTax.Exists(x => x.TaxCode == "F2"))
                {

                    if (lstTktTax.Exists(x => x.TaxCode == "G1"))
                    {
                        if (lstTktTax.Exists(x => x.TaxCode == "JN"))
                        {
                            if (lstFQTax.Any(x => x.TaxCode == "K3"))
                            {
                                // Both column indexes receive the same difference, so the current
                                // and original additional-collection cells start out equal.
                                int Fqcollectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection);
                                int OrgFqcollectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgAdditionalCollection);
                                // Indexes 0 to 2 require exactly three matches, one per code. The
                                // sum does not depend on their order.
                                var taxAmt = lstTktTax.Where(r => r.TaxCode == "F2" || r.TaxCode == "G1" || r.TaxCode == "JN").Select(s => s.TaxAmt).ToArray();
                                double TktTaxAmt = Convert.ToDouble(taxAmt[0]) + Convert.ToDouble(taxAmt[1]) + Convert.ToDouble(taxAmt[2]);

                                var FQtaxAmt = lstFQTax.Where(r => r.TaxCode == "K3").Select(s => s.TaxAmt);
                                // K3 is known to exist here, so FirstOrDefault never falls back to
                                // null; if K3 appears more than once only the first amount is
                                // used.
                                var FqTax = Convert.ToDouble(FQtaxAmt.FirstOrDefault());

                                // The loop stops one short of Rows.Count, so the final grid row is
                                // never checked; every earlier K3 row receives the same values.
                                for (int i = 0; i < grdAddRemoveTaxes.Rows.Count - 1; i++)
                                {
                                    if (grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode)].Value.ToString() == "K3")
                                    {
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax)].Value = TktTaxAmt;
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax)].Value = FqTax;
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgFQTax)].Value = FqTax;
                                        // Positive when the fare quote exceeds the ticketed sum:
                                        // ticketed F2 100, G1 50 and JN 30 give 180, a quoted K3
                                        // of 200 gives 20, and a quoted K3 of 150 gives -30.
                                        diff = Convert.ToDouble(FqTax) - Convert.ToDouble(TktTaxAmt);
                                        grdAddRemoveTaxes.Rows[i].Cells[Fqcollectionindex].Value = diff;
                                        grdAddRemoveTaxes.Rows[i].Cells[OrgFqcollectionindex].Value = diff;
                                        lblMsg.Text = "K3 is sum of JN, G1 and F2 taxes.";
                                    }
                                }

                                // Rows are looked up by the text in their first cell and removed
                                // only after the loop, so the loop's indexes are not shifted.
                                // First throws if any of the three codes has no row, and a null
                                // first cell throws on ToString.
                                DataGridViewRow dgFQ = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("G1")).First();
                                DataGridViewRow dgTkt = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("JN")).First();
                                DataGridViewRow dgTkt1 = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("F2")).First();
                                grdAddRemoveTaxes.Rows.Remove(dgFQ);
                                grdAddRemoveTaxes.Rows.Remove(dgTkt);
                                grdAddRemoveTaxes.Rows.Remove(dgTkt1);
                            }
                            else if ((lstFQTax.Any(x => x.TaxCode == "F2") && lstFQTax.Any(x => x.TaxCode == "G1") && lstFQTax.Any(x => x.TaxCode == "JN")))
                            {
                                // Both sides carry the parts here, so both are summed and compared
                                // as one K3 figure.
                                int Fqcollectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection);
                                int OrgFqcollectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgAdditionalCollection);
                                var taxAmt = lstTktTax.Where(r => r.TaxCode == "F2" || r.TaxCode == "G1" || r.TaxCode == "JN").Select(s => s.TaxAmt).ToArray();
                                double TktTaxAmt = Convert.ToDouble(taxAmt[0]) + Convert.ToDouble(taxAmt[1]) + Convert.ToDouble(taxAmt[2]);
                                // The same three-match requirement applies to the fare-quote list;
                                // a duplicated code past the third match is ignored on either
                                // side.
                                var FQtaxAmt = lstFQTax.Where(r => r.TaxCode == "F2" || r.TaxCode == "G1" || r.TaxCode == "JN").Select(s => s.TaxAmt).ToArray();
                                double FqTax = Convert.ToDouble(FQtaxAmt[0]) + Convert.ToDouble(FQtaxAmt[1]) + Convert.ToDouble(FQtaxAmt[2]);
                                for (int i = 0; i < grdAddRemoveTaxes.Rows.Count - 1; i++)
                                {
                                    if (grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode)].Value.ToString() == "JN")
                                    {
                                        // The JN row is reused as the K3 row by renaming its code,
                                        // which is why only G1 and F2 are deleted afterwards.
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode)].Value = "K3";
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax)].Value = TktTaxAmt;
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax)].Value = FqTax;
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgFQTax)].Value = FqTax;
                                        diff = Convert.ToDouble(FqTax) - Convert.ToDouble(TktTaxAmt);
                                        grdAddRemoveTaxes.Rows[i].Cells[Fqcollectionindex].Value = diff;
                                        grdAddRemoveTaxes.Rows[i].Cells[OrgFqcollectionindex].Value = diff;
                                        lblMsg.Text = "K3 is sum of JN, G1 and F2 taxes.";
                                    }
                                }
                                //Remove G1 and F2 rows from grid. 
                                DataGridViewRow dgTkt = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("G1")).First();
                                DataGridViewRow dgTkt1 = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("F2")).First();
                                grdAddRemoveTaxes.Rows.Remove(dgTkt);
                                grdAddRemoveTaxes.Rows.Remove(dgTkt1);
                            }

                        }
                    }
                }

                else if (lstFQTax.Exists(x => x.TaxCode == "F2"))
                {
                    // Reached only when the ticketed list lacks F2; the fare quote must then hold
                    // F2, G1 and JN and the ticket must hold K3.
                    if (lstFQTax.Exists(x => x.TaxCode == "G1"))
                    {
                        if (lstFQTax.Exists(x => x.TaxCode == "JN"))
                        {
                            if (lstTktTax.Any(x => x.TaxCode == "K3"))
                            {
                                int Fqcollectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection);
                                int OrgFqcollectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgAdditionalCollection);
                                var taxAmt = lstFQTax.Where(r => r.TaxCode == "F2" || r.TaxCode == "G1" || r.TaxCode == "JN").Select(s => s.TaxAmt).ToArray();
                                // Mirrors the first case with the sides swapped: the fare-quote
                                // parts are summed and compared against the single ticketed K3
                                // amount.
                                double FqTaxAmt = Convert.ToDouble(taxAmt[0]) + Convert.ToDouble(taxAmt[1]) + Convert.ToDouble(taxAmt[2]);
                                var tktaxAmt = lstTktTax.Where(r => r.TaxCode == "K3").Select(s => s.TaxAmt);
                                var tktTax = Convert.ToDouble(tktaxAmt.FirstOrDefault());

                                for (int i = 0; i < grdAddRemoveTaxes.Rows.Count - 1; i++)
                                {
                                    if (grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode)].Value.ToString() == "K3")
                                    {
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax)].Value = FqTaxAmt;
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax)].Value = tktTax;
                                        grdAddRemoveTaxes.Rows[i].Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.OrgFQTax)].Value = FqTaxAmt;
                                        // Same sign rule as before: quoted parts totalling 180
                                        // against a ticketed K3 of 200 give -20.
                                        diff = Convert.ToDouble(FqTaxAmt) - Convert.ToDouble(tktTax);
                                        grdAddRemoveTaxes.Rows[i].Cells[Fqcollectionindex].Value = diff;
                                        grdAddRemoveTaxes.Rows[i].Cells[OrgFqcollectionindex].Value = diff;
                                        lblMsg.Text = "K3 is sum of JN, G1 and F2 taxes.";
                                    }
                                }

                                DataGridViewRow dgFQ = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("G1")).First();
                                DataGridViewRow dgTkt = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("JN")).First();
                                DataGridViewRow dgTkt1 = grdAddRemoveTaxes.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[0].Value.ToString().Equals("F2")).First();
                                grdAddRemoveTaxes.Rows.Remove(dgFQ);
                                grdAddRemoveTaxes.Rows.Remove(dgTkt);
                                grdAddRemoveTaxes.Rows.Remove(dgTkt1);

                            }

                        }
                    }
                }
            }
            catch
            {
                // A bare throw passes the exception on with its original stack trace.
                throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// CalculateTotalTax() method in which  calculating the old and new total taxes  based on difference value.
        /// And old and new tax also claculate and to bind gird.
        /// </summary>
        private void CalculateTotalTax()
        {
            try
            {
                // Three running totals are built, one each from the additional-collection,
                // fare-quote and ticketed columns.
                double difftotaTax = 0;
                double newtotalTax = 0;
                double oldtotalTax = 0;
                double diff = 0;
                double fqTax = 0;
                double tktTax = 0;
                int Fqcollectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection);
                int FQTax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax);
                int tktax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax);

                for (int i = 0; i < grdAddRemoveTaxes.Rows.Count - 1; i++)
                {
                    diff = Convert.ToDouble(grdAddRemoveTaxes.Rows[i].Cells[Fqcollectionindex].Value);
                    if (diff > 0)
                    {
                        difftotaTax = difftotaTax + diff;
                    }

                    fqTax = Convert.ToDouble(grdAddRemoveTaxes.Rows[i].Cells[FQTax].Value);
                    if (fqTax > 0)
                    {
                        newtotalTax = newtotalTax + fqTax;
                    }
                    tktTax = Convert.ToDouble(grdAddRemoveTaxes.Rows[i].Cells[tktax].Value);
                    if (tktTax > 0)
                    {
                        oldtotalTax = oldtotalTax + tktTax;
                    }
                }

                // All three totals go into the TotalTaxes row; old is the ticketed sum and new is
                // the fare-quote sum.
                int index = Convert.ToInt16(clsCommon.TaxFarerow.TotalTaxes);
                grdTaxFare.Rows[index].Cells[Convert.ToInt16(clsCommon.TaxFare.Old)].Value = oldtotalTax;
                grdTaxFare.Rows[index].Cells[Convert.ToInt16(clsCommon.TaxFare.New)].Value = newtotalTax;
                grdTaxFare.Rows[index].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = difftotaTax;

                double Taxdifference = 0;

                Taxdifference = newtotalTax - oldtotalTax;

                // The difference is clamped at zero: new 500 and old 420 give 80, while new 400
                // and old 420 give 0.
                if (Taxdifference > 0)
                {
                    grdTaxFare.Rows[index].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = Taxdifference;
                }
                else
                {
                    grdTaxFare.Rows[index].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = 0;
                }
                try
                {
                    // The Total row's difference is the Fare row's difference plus the tax
                    // difference. The fare text is cleaned first, with "IT" becoming "0" and "BT"
                    // or "BULK" removed, so "BT150" reads as 150 and "IT" reads as 0. With a tax
                    // difference of 80, the Total difference becomes 230.
                    grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.Total)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.Fare)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value.ToString().Replace("IT", "0").Replace("BT", "").Replace("BULK", "")) +
                        Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalTaxes)].Cells[Convert.ToInt16(clsCommon.TaxFare.Difference)].Value);
                }
                catch
                {
                }
                // The empty catch above means a null or non-numeric fare difference leaves the
                // Total cell as it was, yet the grand total is still recomputed.
                calculateGTotal();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// For Additional Collection
        /// </summary>
        private void addCollectTotal()
        {
            try
            {
                double oldTax = 0;
                double fqTax = 0;
                double difference = 0;
                double diff = 0;
                string strRefundable = string.Empty;
                string refund = string.Empty;
                int tktax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax);
                int FQTax = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax);
                int collectionindex = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.AdditionalCollection);
                int RowsTaxCode = Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode);
                string strNonRefundable = string.Empty;
                double fqdiffTax = 0;
                // Unlike the other loops here, this one visits every row, including the last.
                for (int i = 0; i < grdAddRemoveTaxes.Rows.Count; i++)
                {
                    fqTax = fqTax + Convert.ToDouble(grdAddRemoveTaxes.Rows[i].Cells[FQTax].Value);
                    // The ticketed cell is parsed with TryParse instead, so empty or non-numeric
                    // text counts as 0 rather than throwing.
                    double.TryParse(Convert.ToString(grdAddRemoveTaxes.Rows[i].Cells[tktax].Value), out fqdiffTax);
                    oldTax = oldTax + fqdiffTax;
                    difference = Convert.ToDouble(grdAddRemoveTaxes.Rows[i].Cells[collectionindex].Value);
                    diff = diff + difference;
                }


            }
            catch (Exception)
            {

                throw;

            }
        }
        /// <summary>
        /// GetFQTktTax
        /// </summary>
        /// <returns>
        /// list(Tax)
        /// </returns> 
        private List<Tax> GetFQTktTax()
        {
            try
            {
                string taxCode = string.Empty;
                double fqTax = 0;
                double tktTax = 0;
                List<Tax> lstTax = new List<Tax>();
                Tax objTax = new Tax();
                // Every row of the grid is read, including the last one, producing one Tax per row
                // in grid order.
                foreach (DataGridViewRow dr in grdAddRemoveTaxes.Rows)
                {
                    objTax = new Tax();
                    fqTax = Convert.ToDouble(dr.Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.FQTax)].Value);
                    tktTax = Convert.ToDouble(dr.Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TicketedTax)].Value);
                    taxCode = Convert.ToString(dr.Cells[Convert.ToInt16(clsCommon.EnmgrdFQTktTax.TaxCode)].Value);
                    objTax.TaxCode = taxCode;
                    // Ties go to the ticketed amount: fare quote 120 with ticketed 100 yields
                    // "120", and 100 with 100 yields the ticketed "100". The amount is stored as
                    // text.
                    if (fqTax > tktTax)
                    {
                        objTax.TaxAmt = fqTax.ToString();
                    }
                    else
                    {
                        objTax.TaxAmt = tktTax.ToString();
                    }
                    lstTax.Add(objTax);
                }
                return lstTax;
            }
            catch (Exception ex)
            {
                // Any conversion failure, such as non-numeric text in an amount cell, is passed to
                // the caller and no partial list is returned.
                throw ex;
            }
        }
    }
}
