/*
 * Works out the reissue change fee for the ticket and shows filed fare quotes on the form.
 * GetChangeFee goes through each fare break of the ticket and sends FD fare display commands built
 * from the dates, carrier, fare basis, passenger type and account code. It retries each command in
 * several variants until a fare line matches, then reads CAT31 or CAT16 change fees and no-show
 * fees into that break. It then totals the fees per pricing unit and fee method, converts foreign
 * currencies, stores the totals in mFareFiled and enables or disables the change fee controls.
 * btnFareDisplay_Click files fare quotes and calls cancelFareFiled both when the filed-fare limit
 * is hit and at the end, so fares filed during the run are removed from the booking.
 * CrossJoinLists builds the Cartesian product of a sequence of lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
namespace ReIssue
{
    public partial class frmReissue
    {



        /// <summary>
        /// Quotes fares for the PNR segments and puts the quotes that have a positive total and
        /// pass validateFareRule into the fare grid. Any error is shown in a message box and not
        /// passed on.
        /// </summary>
        private void btnFareDisplay_Click(object sender, EventArgs e)
        {
            try
            {
                // Every segment gets marked before GetSegForFareQuote runs, so the marking is
                // already in place when the segments for quoting are collected.
                lstPNRSegment.Select(user => user).ToList().ForEach(user =>
                {
                    user.Checked = "A";
                });

                List<MIRETOR.FQCommand> lstFQCommand = new List<MIRETOR.FQCommand>();
                mLastFareFileNo = MIRETOR.clsFP.GetLastFarefiledNo(TE);
                // mFareFileNo is the first filed-fare number this run can create. With a last
                // filed number of 4 it is 5, so the cancels below start at 5 and leave fares 1 to
                // 4 alone. Convert.ToInt16 throws on non-numeric text or on values beyond 32767,
                // and that exception ends up in the catch below.
                int mFareFileNo = Convert.ToInt16(mLastFareFileNo) + 1;
                List<MIRETOR.FareDspl> lstFareDspl = GetSegForFareQuote();
                List<MIRETOR.FQCommand> lstFQCommandTemp = GetFareCommand(lstFareDspl);
                MIRETOR.FQCommand mFQCommand = null;
                for (int fqi = 0; fqi < lstFQCommandTemp.Count; fqi++)
                {
                    mFQCommand = lstFQCommandTemp[fqi];
                    // ValidationMet and TotalFare together decide which commands survive the
                    // filter below.
                    mFQCommand.ValidationMet = validateFareRule(mFQCommand);

                    if (mFQCommand.Status == "MAXIMUM NUMBER OF FILED FARES EXCEEDED" && cancelFareFiled(mFareFileNo))
                    {
                        // Stepping fqi back retries the same fare command once the filed fares
                        // from mFareFileNo onward are cancelled to make room. With none of this
                        // run's fares to cancel, the command is not retried.
                        fqi--;
                    }
                }
                // Quotes with a zero total or failed validation are dropped without any message.
                lstFQCommand = lstFQCommandTemp.FindAll(t => t.TotalFare > 0 && t.ValidationMet);


                // When no quote is usable, the grids and the fare tab are left as they were.
                if (lstFQCommand.Count > 0)
                {
                    InitializeFBFareGrids();

                    grdFBFare.DataSource = lstFQCommand;
                    AddTicketTab(tbFare);
                }
                // Runs whether or not anything was shown. It cancels every fare filed from
                // mFareFileNo onward so the quotes made for display do not stay filed. When none
                // were filed, nothing is sent.
                cancelFareFiled(mFareFileNo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>True when filed fares from SFareFileNo on were there to cancel and FX was sent.</summary>
        private bool cancelFareFiled(int SFareFileNo)
        {
            try
            {
                // The last filed number is read fresh on each call, because the fares filed by
                // earlier retries change it.
                string LastFareFileNo = MIRETOR.clsFP.GetLastFarefiledNo(TE);
                string strresult = string.Empty;
                // Example: SFareFileNo 3 with a last filed number of 5 sends "FX3-5", which
                // cancels fares 3 to 5. With a last filed number of 2, nothing from this run is
                // filed, no command is sent and false is returned.
                if (Convert.ToInt16(LastFareFileNo) >= SFareFileNo)
                {
                    strresult = "FX" + SFareFileNo.ToString() + "-" + LastFareFileNo;
                    string strTempResult = MIRETOR.clsFP.SendCommandAndGetResult(strresult);
                    // A response without the confirmation text is only logged. The method still
                    // returns true, so callers treat the range as cleared.
                    if (!strTempResult.Contains("SPECIFIED FILED FARES CANCELLED"))
                    {
                        MIRETOR.clsCommon.ErrLog(strTempResult);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // The exception is passed to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Cartesian product: [[a,b],[x,y,z]] yields [a,x],[a,y],[a,z],[b,x],[b,y],[b,z], each as a
        /// new list. Nothing is computed until the result is enumerated, and listofObjects is read
        /// again on every Count and ElementAt, so it must not change before the result is read. An
        /// empty outer sequence makes First throw, and any empty inner list gives an empty result.
        /// </summary>
        private static IEnumerable<List<T>> CrossJoinLists<T>(IEnumerable<List<T>> listofObjects)
        {
            try
            {
                // Seeds the product with one single-item list for each element of the first list.
                IEnumerable<List<T>> Values = listofObjects.First().Select(obj => { var l= new List<T>(); l.Add(obj);
                    return l;
                } );
                for (int cvalue = 1; cvalue < listofObjects.Count(); cvalue++)
                {
                    // iLocal copies the counter because the lambdas run lazily, after the loop has
                    // finished. A captured cvalue would be the final, out-of-range value by then,
                    // since a for-loop variable is shared across iterations.
                    int iLocal = cvalue;
                    // Pairs every partial combination with every element of the next list. The
                    // partial list is copied each time, so combinations never share storage.
                    Values = Values.SelectMany(obj => listofObjects.ElementAt(iLocal),
                                                (obj, obj2) => { List<T> lst = new List<T>(obj); lst.Add(obj2); return lst; });
                }
                return Values;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Retrieve Change Fee 
        /// </summary>
        private string GetChangeFee()
        {
            // Returns "CHANGES NOT PERMITTED" when a changed fare break forbids changes, and
            // otherwise an empty string. The fees themselves go into mFareFiled and into fields on
            // each fare break. Exceptions are logged and swallowed, and the method then returns
            // whatever strChangeFee holds.
            string strChangeFee = string.Empty;
            try
            {
                // The Key of the returned pair picks the reissue case ("USEDEXCHANGE", "USED" or
                // anything else), and the Value lists the fare breaks processed below.
                var fareBreakSegment = getFareBreakSegment();
                var fareBreakSectors = fareBreakSegment.Value;
                List<MIRETOR.fareBreak> uniqueSectors = new List<MIRETOR.fareBreak>();
                MIRETOR.FareDspl fdDspl = null;
                string cmdResult = string.Empty;
                string cmdFBPB = string.Empty;
                int fd7 = 0;
                string changeFeePaidAfter = string.Empty;
                string firstFareQuoteCommand = string.Empty;
                string strFareQuoteCommand = string.Empty;
                string ticketDate = string.Empty;
                string departureDate = string.Empty;
                // c is set to 1 when a fare line is found or when the class-code retry has been
                // used. It is reset for each fare break, so that retry happens at most once per
                // break.
                int c = 0;
                bool rulesFound = false;
                bool firstFareQuoteCommandFound = false;
                bool fareQuoteReversed = false;
                // The USEDEXCHANGE case reuses the dates that the else branch stored in mPNRTicket
                // on an earlier pass, so its quotes use the same dates.
                if (fareBreakSegment.Key == "USEDEXCHANGE")
                {
                    mstrReIssueType = "USEDEXCHANGE";
                    this.Text = mstrfrmText + "(Partial Reissue)";
                    changeFeePaidAfter = "AFTER DEPARTURE";
                    departureDate = mPNRTicket.OrgTicketDate;
                    ticketDate = mPNRTicket.OrgFirstSegDate;

                    // Only the stored date in departureDate is tested. When it is missing, both
                    // dates are rebuilt the same way as in the else branch.
                    if (departureDate == "" || departureDate == null)
                    {
                        // Despite the names, ticketDate holds the first segment's flight date and
                        // departureDate holds the ticket issue date, both in ddMMMyy form. The FD
                        // command puts the flight date first and the issue date after ".T".
                        ticketDate = Convert.ToDateTime(mPNRTicket.PNRAllSegmentList[0].FlightDate).ToString("ddMMMyy");
                        departureDate = Convert.ToDateTime(mPNRTicket.TicketIssueDate).ToString("ddMMMyy");
                    }
                }
                else
                {
                    if (fareBreakSegment.Key == "USED")
                    {
                        changeFeePaidAfter = "AFTER DEPARTURE";
                    }
                    else
                    {
                        changeFeePaidAfter = "BEFORE DEPARTURE";
                    }

                    ticketDate = Convert.ToDateTime(mPNRTicket.PNRAllSegmentList[0].FlightDate).ToString("ddMMMyy"); //Flight date from PNR Sector 1.
                    departureDate = Convert.ToDateTime(mPNRTicket.TicketIssueDate).ToString("ddMMMyy"); //Ticket issue date.
                    // Stored so that a later USEDEXCHANGE pass quotes with the same dates.
                    mPNRTicket.OrgTicketDate = departureDate;
                    mPNRTicket.OrgFirstSegDate = ticketDate;
                }

                MIRETOR.fareBreak fbreak = null;
                MIRETOR.fareBreak frbuniqueSectors = null, frbuniqueSectors1 = null;
                string strNoChangeFee = string.Empty;
                string fareChangeFeeMode = string.Empty;
                string strCarrierCode = string.Empty;
                int fdRecordCountWhenChangeFee = 0;
                // secondFareQuoteCommand is reset for each fare break. thirdFareQuoteCommand is
                // never reset, so the one-day-earlier retry runs at most once per call of this
                // method.
                Boolean secondFareQuoteCommand = false;
                Boolean thirdFareQuoteCommand = false;
                int pUIDsector = 0;
                string bkpfirstFareQuoteCommand = string.Empty, bkpfareBasis = string.Empty;
                string tempFareType = mPNRTicket.FareType;


                string fbType = string.Empty;

                // fbType is a suffix added to every FD command. It is cleared once an account code
                // suffix is in use.
                if (mPNRTicket.FareBuildType == "G") fbType = ":N";
                else if (mPNRTicket.FareBuildType == "A") fbType = ":P";
                string paxTypeCode = string.Empty;

                // Passenger type order: FQPaxType as given; "ADT" when PaxType is empty; otherwise
                // PaxType upper-cased with INFANT turned into INF and ADULT into ADT. For example,
                // "Infant" becomes "INF".
                if (!string.IsNullOrEmpty(mPNRTicket.FQPaxType))
                {
                    paxTypeCode = mPNRTicket.FQPaxType;
                }
                else if (string.IsNullOrEmpty(mPNRTicket.PaxType))
                {
                    paxTypeCode = "ADT";
                }
                else
                {
                    paxTypeCode = mPNRTicket.PaxType.ToUpper().Replace("INFANT", "INF");
                    paxTypeCode = paxTypeCode.Replace("ADULT", "ADT");
                }

                // Any code starting with C becomes CNN, including one taken from FQPaxType. For
                // example, "Child" becomes "CHILD" and then "CNN".
                if(paxTypeCode.StartsWith("C"))
                {
                    paxTypeCode = "CNN";
                }
                mPNRTicket.firstSegmentDate = ticketDate;

                #region Account Code

                // Turning null into an empty string lets the account code tests below compare
                // against "" alone.
                if (lstPNRTicket[0].AccountCode == null)
                {
                    lstPNRTicket[0].AccountCode = "";
                }
                #endregion

                #region NO SHOW CHNAGE FEE BREAKUP
                double dblDepartureDiffHours = 0.0;
                double dblldepMaxdays = 0.0;
                bool unUsedSectorFound = false;
                // The first segment whose coupon is still OPEN, ARPT or SUSP drives the no-show
                // timing.
                var firstUnUsedSector = mPNRTicket.PNRAllSegmentList.Where(x => x.Coupon == "OPEN" || x.Coupon == "ARPT" || x.Coupon == "SUSP").FirstOrDefault();
                if (firstUnUsedSector != null)
                {
                    unUsedSectorFound = true;
                    DateTime segDepDateTime, ZeroDate;
                    ZeroDate = Convert.ToDateTime(firstUnUsedSector.FlightDate);
                    // DepartureTime is read as HHmm, so "0930" becomes 09:30. Text shorter than
                    // four characters throws and is caught by the outer catch.
                    segDepDateTime = new DateTime(ZeroDate.Year, ZeroDate.Month, ZeroDate.Day, Convert.ToInt16(firstUnUsedSector.DepartureTime.Substring(0, 2)), Convert.ToInt16(firstUnUsedSector.DepartureTime.Substring(2, 2)), 0);
                    DateTime now = Convert.ToDateTime(segDepDateTime);
                    // Positive while departure is still ahead and negative once it has passed. For
                    // example, 36 hours gives dblldepMaxdays of 1.5. Without an unused segment,
                    // both values stay 0.
                    dblDepartureDiffHours = (now.Subtract(DateTime.Now).TotalHours);
                    if (dblDepartureDiffHours > 0)
                    {
                        dblldepMaxdays = dblDepartureDiffHours / 24;
                    }
                }
                #endregion

                // Sets the India-origin flag only from the first fare break.
                if (fareBreakSectors.Count > 0 && fareBreakSectors[0].fareBreakoriginCountry == "INDIA")
                {
                    IsFareBreakOriginisIndia = true;

                }
                for (int i = 0; i < fareBreakSectors.Count; i++)
                {
                    c = 0;
                    fbreak = fareBreakSectors[i];
                    // A break without a pricing unit takes the PUid of a break running the
                    // opposite way by country. Failing that, it takes one from a break running the
                    // opposite way by continent. Failing both, it gets a new number.
                    if (fbreak.PUid == 0)
                    {
                        frbuniqueSectors = fareBreakSectors.Find(s => s.fareBreakDestinationCountry == fbreak.fareBreakoriginCountry && s.fareBreakoriginCountry == fbreak.fareBreakDestinationCountry && s.PUid != 0);
                        if (frbuniqueSectors != null)
                        {
                            fbreak.PUid = frbuniqueSectors.PUid;
                        }
                        else
                        {
                            frbuniqueSectors = fareBreakSectors.Find(s => s.fareBreakDestinationContinent == fbreak.fareBreakoriginContinent && s.fareBreakoriginContinent == fbreak.fareBreakDestinationContinent && s.PUid != 0);
                            if (frbuniqueSectors != null)
                            {
                                fbreak.PUid = frbuniqueSectors.PUid;
                            }
                            else
                            {
                                // New unit numbers run 1, 2 and so on, in order of first use in
                                // this call.
                                pUIDsector++;
                                fbreak.PUid = pUIDsector;
                            }
                        }
                    }
                    secondFareQuoteCommand = false;
                    firstFareQuoteCommandFound = false;
                    // A one-character basis is a class code and is sent as "-Y". A longer basis is
                    // sent whole, as in "@YLOWIN".
                    cmdFBPB = fbreak.originDestination[0].FareBasis;
                    if (cmdFBPB.Length == 1) cmdFBPB = "-" + cmdFBPB;
                    else cmdFBPB = "@" + cmdFBPB;
                    // The first character is dropped and the rest is split on '~', so "~AI~BA"
                    // gives AI and BA. Carriers are tried in turn until one yields a fare line.
                    string[] arrAirline = fbreak.airline.Substring(1).Split('~');
                    for (int alcarrier = 0; alcarrier < arrAirline.Length; alcarrier++)
                    {
                        bkpfareBasis = "";
                        // Label A is the point where the command is rebuilt after the
                        // one-day-earlier retry changes departureDate.
                        A:
                        if (mPNRTicket.PaxType == "Infant")
                        {
                            // For infants every "IN" is removed from the basis, so "@YLOWIN"
                            // becomes "@YLOW".
                            cmdFBPB = cmdFBPB.Replace("IN", "");
                        }
                        // Command body: flight date, ".T" and the issue date, "/" and the carrier,
                        // then the basis, "*" and the passenger type.
                        firstFareQuoteCommand = ticketDate + ".T" + departureDate + "/" + arrAirline[alcarrier]
                                        + cmdFBPB + "*" + paxTypeCode;
                        // When both account codes are empty, no private-fare suffix is added,
                        // because the inner test is always false in this branch. When either code
                        // is set, the ticket's code wins over the text box and gives ":P-PRI-"
                        // followed by the code.
                        if (lstPNRTicket[0].AccountCode == "" && txtAccountCode.Text.Trim() == "")
                        {
                            strCarrierCode = (lstPNRTicket[0].AccountCode != "" ? ":P-PRI-" + lstPNRTicket[0].AccountCode : "");
                        }
                        else
                        {
                            String accCode = (lstPNRTicket[0].AccountCode != "" ? lstPNRTicket[0].AccountCode : txtAccountCode.Text.Trim());
                            strCarrierCode = ":P-PRI-" + accCode;
                        }
                        strFareQuoteCommand = "FD" + fbreak.fareBreakorigin + fbreak.fareBreakDestination + firstFareQuoteCommand;
                        // fbType is declared outside the loops, so clearing it here affects every
                        // later break as well.
                        if (strCarrierCode.Length > 0) fbType = "";
                        // retFB is the resend point. Every jump back here first rewrites
                        // strFareQuoteCommand or firstFareQuoteCommand.
                        retFB:
                        cmdResult = MIRETOR.clsFP.SendCommandAndGetResult(strFareQuoteCommand + strCarrierCode + fbType);
                        fbreak.GDCommand = strFareQuoteCommand + strCarrierCode + fbType;
                        // bkpfirstFareQuoteCommand keeps the first command sent, or the reversed
                        // one when that was needed. It feeds the IT/BT display row when no rule is
                        // found.
                        if (bkpfirstFareQuoteCommand.Length == 0) bkpfirstFareQuoteCommand = fbreak.GDCommand;
                        // When no fares are found, origin and destination are swapped once.
                        // fareQuoteReversed later decides whether "FQ.T.B" is stripped.
                        if (cmdResult.Contains("NO FARES FOUND FOR INPUT REQUEST"))
                        {
                            strFareQuoteCommand = "FD" + fbreak.fareBreakDestination + fbreak.fareBreakorigin + firstFareQuoteCommand;
                            fbreak.GDCommand = strFareQuoteCommand + strCarrierCode + fbType;
                            cmdResult = MIRETOR.clsFP.SendCommandAndGetResult(strFareQuoteCommand + strCarrierCode + fbType);
                            bkpfirstFareQuoteCommand = fbreak.GDCommand;
                            fareQuoteReversed = true;
                        }
                        if (!cmdResult.Contains("NO FARES FOUND FOR INPUT REQUEST"))
                        {

                            // A result of 0 from GetFDLinenumber means no matching line, and every
                            // retry below tests for that value. bkpfareBasis carries the full
                            // basis when a class code was sent instead.
                            fd7 = GetFDLinenumber(cmdResult, tempFareType, ref fdRecordCountWhenChangeFee, fbreak.amount, "", bkpfareBasis);
                            // For a NUC fare ladder, the "/2" display is tried first and then the
                            // ":NUC" display. MileageRouting is passed unless it is empty or "M".
                            if (mPNRTicket.FareLadder.Contains("NUC"))
                            {
                                if (fd7 == 0)
                                {
                                    fbreak.GDCommand = strFareQuoteCommand + "/2" + strCarrierCode + fbType;
                                    cmdResult = MIRETOR.clsFP.SendCommandAndGetResult(strFareQuoteCommand + "/2" + strCarrierCode + fbType);
                                    if (fbreak.MileageRouting != "" && fbreak.MileageRouting != "M")
                                    {
                                        fd7 = GetFDLinenumber(cmdResult, tempFareType, ref fdRecordCountWhenChangeFee, fbreak.amount, fbreak.MileageRouting, bkpfareBasis);
                                    }
                                    else
                                    {
                                        fd7 = GetFDLinenumber(cmdResult, tempFareType, ref fdRecordCountWhenChangeFee, fbreak.amount, "", bkpfareBasis);
                                    }
                                }
                                if (fd7 == 0)
                                {
                                    fbreak.GDCommand = strFareQuoteCommand + ":NUC" + strCarrierCode + fbType;
                                    cmdResult = MIRETOR.clsFP.SendCommandAndGetResult(strFareQuoteCommand + ":NUC" + strCarrierCode + fbType);
                                    if (fbreak.MileageRouting != "" && fbreak.MileageRouting != "M")
                                    {
                                        fd7 = GetFDLinenumber(cmdResult, tempFareType, ref fdRecordCountWhenChangeFee, fbreak.amount, fbreak.MileageRouting, bkpfareBasis);
                                    }
                                    else
                                    {
                                        fd7 = GetFDLinenumber(cmdResult, tempFareType, ref fdRecordCountWhenChangeFee, fbreak.amount, "", bkpfareBasis);
                                    }
                                }
                            }
                            else if (fd7 == 0 && cmdResult.Contains("TAX INCLUDED**"))
                            {
                                // firstFareQuoteCommand keeps this "/B" form, so the retries that
                                // follow reuse it.
                                firstFareQuoteCommand = ticketDate + ".T" + departureDate + "/" + arrAirline[alcarrier]
                               + "/B" + cmdFBPB + "*" + paxTypeCode;
                                string strTaxFareQuoteCommand = "FD" + fbreak.fareBreakorigin + fbreak.fareBreakDestination + firstFareQuoteCommand;
                                fbreak.GDCommand = strTaxFareQuoteCommand + strCarrierCode + fbType;
                                cmdResult = MIRETOR.clsFP.SendCommandAndGetResult(strTaxFareQuoteCommand + strCarrierCode + fbType);
                                fd7 = GetFDLinenumber(cmdResult, tempFareType, ref fdRecordCountWhenChangeFee, fbreak.amount, "", "");
                            }
                            // Fallback order while there is still no match: the reversed direction
                            // once per break, then the issue date one day earlier once per call,
                            // then give up on this carrier.
                            if (fd7 == 0 && !secondFareQuoteCommand)
                            {
                                strFareQuoteCommand = "FD" + fbreak.fareBreakDestination + fbreak.fareBreakorigin + firstFareQuoteCommand;
                                secondFareQuoteCommand = true;
                                fareQuoteReversed = true;
                                goto retFB;
                            }
                            else if (fd7 == 0 && !thirdFareQuoteCommand)
                            {
                                // The ddMMMyy text is parsed back and moved one day earlier. The
                                // change stays in effect for the breaks that follow.
                                DateTime arrDestinationdate = Convert.ToDateTime(departureDate);
                                arrDestinationdate = arrDestinationdate.AddDays(-1);
                                departureDate = arrDestinationdate.ToString("ddMMMyy");
                                thirdFareQuoteCommand = true;
                                goto A;
                            }
                            else
                            {
                                // FQMethod is cleared before the fee lookups, which may set it.
                                fbreak.FQMethod = "";
                                if (fd7 > 0)
                                {
                                    // rulesFound suppresses the IT/BT fallback row, and c
                                    // suppresses the class-code retry.
                                    rulesFound = true;
                                    c = 1;
                                    fbreak.RuleFound = true;
                                    fbreak.FDLineNo = fd7.ToString();
                                    fdDspl = new MIRETOR.FareDspl();

                                    fdDspl.FDCommand = fbreak.GDCommand;

                                    fdDspl.FB = fbreak.originDestination[0].FareBasis;
                                    mlstFareDspl.Add(fdDspl);
                                    // Fees are read only when a segment of the break has status
                                    // "C", or when this is the first break and the first unused
                                    // segment has already departed. Infants go to CAT16, everyone
                                    // else to CAT31 first.
                                    Boolean checkSector = fbreak.originDestination.Any(fb => (fb.SectorStatus == "C"));
                                    if (checkSector || (i == 0 && dblDepartureDiffHours < 0))
                                    {
                                        fbreak.ChangedStatus = "Y";
                                        fbreak.ClassDescription = MIRETOR.Entity.ServiceRequest.GetClassDescription(fd7);
                                        if (mPNRTicket.PaxType == "Infant" || mPNRTicket.PaxType.ToUpper() == "INF")
                                        {
                                            mPNRTicket.PaxType = "Infant";
                                            MIRETOR.CAT16.GetCAT16ChangeFee(fd7, fbreak, changeFeePaidAfter, mPNRTicket.IsExchange, mPNRTicket.PaxType);
                                        }
                                        else
                                        { GetCAT31ChangeFee(fd7, fbreak, changeFeePaidAfter, mPNRTicket.IsExchange, dblldepMaxdays,mPNRTicket.PaxType); }
                                        // && binds tighter than ||. CAT16 is tried when
                                        // information reports the read problem, or when the amount
                                        // is zero and the method is not NCHRG.
                                        if (mFareFiled.information == "Problem while reading change fee" || Convert.ToInt32(fbreak.ChangeFeeAmount) == 0 && fbreak.ChangeFeeMethod != "NCHRG")
                                            MIRETOR.CAT16.GetCAT16ChangeFee(fd7, fbreak, changeFeePaidAfter, mPNRTicket.IsExchange, mPNRTicket.PaxType);
                                        double dblBaseFare = 0;
                                        double.TryParse(mPNRTicket.BaseFare, out dblBaseFare);
                                        // The no-show fee is read only for the first break, and
                                        // only when an unused coupon exists.
                                        if (i == 0 & unUsedSectorFound)
                                        {
                                            MIRETOR.CAT16.GetCAT16NoShowFee(fd7, dblBaseFare, fbreak);
                                        }
                                        // This jump goes straight to the final return and skips
                                        // the totals, the mFareFiled updates and the control
                                        // changes.
                                        if (fbreak.Remark == "CHANGES NOT PERMITTED") { strChangeFee = "CHANGES NOT PERMITTED"; goto retChngFee; }
                                        if (fbreak.ChangeFeeMethod == "HFAFC") fareChangeFeeMode = "Y";
                                        // Methods are collected with "~" between them. Contains on
                                        // "" is always true, so an empty FQMethod is never added.
                                        // A name already contained in the collected text is
                                        // skipped too.
                                        if (!strNoChangeFee.Contains(fbreak.FQMethod))
                                        {
                                            strNoChangeFee = strNoChangeFee + "~" + fbreak.FQMethod;
                                        }
                                    }
                                    else
                                    {
                                        fbreak.ChangedStatus = "N";
                                    }
                                    // Once a fare line is found, no further carriers are tried for
                                    // this break, whether or not a fee applied.
                                    goto retFDRecord;
                                }
                            }
                        }
                        else if (!firstFareQuoteCommandFound)
                        {
                            // When neither direction has fares, one retry uses the flight date of
                            // the first break with this PUid, which may be this break itself. It
                            // sends the raw PaxType ("ADT" when empty) in place of paxTypeCode.
                            // firstSegmentDate then carries both dates, joined by "~".
                            var frbuniqueSectors1s = fareBreakSectors.Find(s => s.PUid == fbreak.PUid);
                            if (frbuniqueSectors1s != null)
                            {
                                mPNRTicket.firstSegmentDate = ticketDate + "~" + Convert.ToDateTime(frbuniqueSectors1s.flightDate).ToString("ddMMMyy");
                                firstFareQuoteCommand = Convert.ToDateTime(frbuniqueSectors1s.flightDate).ToString("ddMMMyy") + ".T" + Convert.ToDateTime(mPNRTicket.TicketIssueDate).ToString("ddMMMyy")
                                        + "/" + arrAirline[alcarrier] + "@" + fbreak.originDestination[0].FareBasis + "*" + (mPNRTicket.PaxType == "" ? "ADT" : mPNRTicket.PaxType);
                                strFareQuoteCommand = "FD" + fbreak.fareBreakorigin + fbreak.fareBreakDestination + firstFareQuoteCommand;
                                firstFareQuoteCommandFound = true;
                                goto retFB;

                            }
                        }

                        // Last resort, once per break: the full basis is replaced by its class
                        // code. For example, ".../AI@YLOWIN*ADT" becomes ".../AI*ADT-Y", and
                        // bkpfareBasis "YLOWIN" lets GetFDLinenumber still match on the full
                        // basis.
                        if (c == 0)
                        {
                            strFareQuoteCommand = "FD" + fbreak.fareBreakorigin + fbreak.fareBreakDestination + firstFareQuoteCommand;
                            string BasisCode = string.Empty;
                            if (strFareQuoteCommand.Contains("@"))
                            { BasisCode = strFareQuoteCommand.Substring(strFareQuoteCommand.IndexOf("@"), strFareQuoteCommand.IndexOf("*") - strFareQuoteCommand.IndexOf("@")); strFareQuoteCommand = "FD" + fbreak.fareBreakorigin + fbreak.fareBreakDestination + firstFareQuoteCommand.Replace(BasisCode, "") + "-" + BasisCode.Substring(1, 1); }
                            else { strFareQuoteCommand = "FD" + fbreak.fareBreakorigin + fbreak.fareBreakDestination + firstFareQuoteCommand.Replace(BasisCode, ""); }
                            bkpfareBasis = BasisCode.Replace("@", "");
                            c = 1;
                            goto retFB;
                        }
                    }
                    // Reached after a fare line is found or after every carrier has been tried.
                    // For IT/BT fares with no rule found, the first command is still added to the
                    // display list.
                    retFDRecord:
                    if ((mPNRTicket.FareType == "IT" || mPNRTicket.FareType == "BT") && !rulesFound)
                    {
                        fdDspl = new MIRETOR.FareDspl();
                        fdDspl.FDCommand = bkpfirstFareQuoteCommand;
                        fdDspl.FB = fbreak.originDestination[0].FareBasis;
                        mlstFareDspl.Add(fdDspl);
                        bkpfirstFareQuoteCommand = "";
                    }
                    rulesFound = false;
                }
                // "FQ.T.B" is removed from the method list only when no command in this call had
                // to be reversed.
                if (fareQuoteReversed == false)
                {
                    if (strNoChangeFee.Contains("FQ.T.B"))
                    {
                        strNoChangeFee = strNoChangeFee.Replace("FQ.T.B", "");
                    }
                }
                // When any changed break uses HFAFC, the unchanged breaks are displayed again and
                // read through CAT31 so their fees join the totals. Breaks that never matched have
                // no ChangedStatus and are skipped.
                if (fareChangeFeeMode == "Y")
                {
                    var uniqueSectors1 = fareBreakSectors.Where(s => s.ChangedStatus == "N").ToList();
                    for (int i = 0; i < uniqueSectors1.Count; i++)
                    {
                        fbreak = uniqueSectors1[i];
                        // Resending the stored GDCommand brings that display back before the fee
                        // is read by its saved line number.
                        MIRETOR.clsFP.SendCommand(fbreak.GDCommand);
                        GetCAT31ChangeFee(Convert.ToInt16(fbreak.FDLineNo), fbreak, changeFeePaidAfter, mPNRTicket.IsExchange, dblldepMaxdays, mPNRTicket.PaxType);
                    }
                }
                // Only breaks that received a fee currency take part in the totals, grouped by
                // PUid.
                uniqueSectors = fareBreakSectors.Where(s => s.ChangeFeeCurrency != null).ToList();
                var Pids = uniqueSectors.Select(m => m.PUid).Distinct().ToList();
                List<MIRETOR.fareBreak> items = new List<MIRETOR.fareBreak>();

                Double totalCF = 0.00, singleCF = 0.00, domCF = 0.00;
                string rCFC = string.Empty, rDomCFC = string.Empty;
                List<MIRETOR.fareBreak> feeSectors = null;

                // When more than one break has a currency other than "XXX", fees in another
                // currency are converted to glbCurrency.
                var chargeableSectors = uniqueSectors.Where(a => a.ChangeFeeCurrency != "XXX").Distinct().ToList();
                // The first break with a no-show amount governs the no-show fee. It applies when
                // departure is fewer than NoShowHours away or has already passed.
                frbuniqueSectors1 = uniqueSectors.Where(x => x.NoShowAmount > 0).FirstOrDefault();
                if (frbuniqueSectors1 != null)
                {
                    if (dblDepartureDiffHours < frbuniqueSectors1.NoShowHours)
                        mFareFiled.noShowAmount = frbuniqueSectors1.NoShowAmount;
                }
                string baseCurrncy = MIRETOR.clsCommon.glbCurrency;
                foreach (int Pid in Pids)
                {
                    items = uniqueSectors.Where(s => s.PUid == Pid).ToList();
                    var distinctCFtype = items.Select(m => m.ChangeFeeMethod).Distinct().ToList();

                    // Each distinct fee method in a pricing unit adds to the total once.
                    foreach (string chFMethod in distinctCFtype)
                    {
                        singleCF = 0.00;
                        // These methods add the highest amount among all breaks of the unit, not
                        // only the breaks with this method. For example, fees of 50 and 80 add 80
                        // once.
                        if (chFMethod == "HFCFC" || chFMethod == "HFAFC" || chFMethod == "MRF")
                        {
                            var highestval = items.Max(y => y.ChangeFeeAmount);
                            singleCF = Convert.ToDouble(highestval);
                            feeSectors = items.Where(x => x.ChangeFeeAmount == highestval).ToList();
                            // rCFC keeps the first currency seen, and is replaced by glbCurrency
                            // whenever a conversion happens.
                            if (rCFC == "") rCFC = feeSectors[0].ChangeFeeCurrency;
                            if (chargeableSectors.Count > 1 && feeSectors[0].ChangeFeeCurrency != baseCurrncy)
                            {
                                singleCF = MIRETOR.clsFP.ConverteToBaseFareCurrency(highestval + "", MIRETOR.clsCommon.glbCurrency, feeSectors[0].ChangeFeeCurrency);
                                rCFC = MIRETOR.clsCommon.glbCurrency;
                            }
                            totalCF = totalCF + singleCF;
                        }

                        // NCHRG adds nothing. It sets the currency to the base currency only when
                        // no fee break has been picked yet.
                        if (chFMethod == "NCHRG")
                        {
                            if (feeSectors == null)
                            {
                                rCFC = baseCurrncy;
                            }
                        }

                        // SCFC adds the sum over all breaks in the unit, so 30 and 40 add 70. When
                        // a conversion is needed, the whole sum is converted from the first
                        // chargeable break's currency.
                        if (chFMethod == "SCFC")
                        {
                            double sumVal = Convert.ToDouble(items.Sum(t => Convert.ToDouble(t.ChangeFeeAmount)));
                            singleCF = Convert.ToDouble(sumVal);

                            var arryCurrCount = items.Select(x => x.ChangeFeeCurrency != "XXX").ToList();
                            feeSectors = items.Where(o => o.ChangeFeeCurrency != "XXX").ToList();
                            if (rCFC == "") rCFC = feeSectors[0].ChangeFeeCurrency;
                            if (chargeableSectors.Count > 1 && feeSectors[0].ChangeFeeCurrency != baseCurrncy)
                            {
                                double chCurr = items.Where(q => q.ChangeFeeCurrency == feeSectors[0].ChangeFeeCurrency).Sum(t => Convert.ToDouble(t.ChangeFeeAmount));

                                singleCF = MIRETOR.clsFP.ConverteToBaseFareCurrency(sumVal + "", MIRETOR.clsCommon.glbCurrency, feeSectors[0].ChangeFeeCurrency);
                                rCFC = MIRETOR.clsCommon.glbCurrency;
                            }
                            totalCF = totalCF + singleCF;
                        }

                        // feeSectors may still hold breaks from an earlier unit or method.
                        // singleCF is 0 for NCHRG, so that method adds nothing to the domestic
                        // total.
                        if (feeSectors != null && feeSectors[0].ChangeFeeCurrency == MIRETOR.clsCommon.glbCurrency && feeSectors[0].fareBreakoriginCountry == "INDIA"
                            && feeSectors[0].fareBreakDestinationCountry == "INDIA")
                        {
                            domCF = domCF + singleCF;
                            rDomCFC = MIRETOR.clsCommon.glbCurrency;
                        }
                    }
                }



                // The totals are stored as text, with + "" turning the doubles into strings.
                mFareFiled.changeFeeCurrency = rCFC;
                mFareFiled.changeFeeAmount = totalCF + "";
                mFareFiled.domChangeFeeCurrency = rDomCFC;
                mFareFiled.domChangeFeeAmount = domCF + "";

                if (frbuniqueSectors1 != null)
                {
                    // The NoShowRule of the break that carries the no-show fee decides the
                    // outcome. HFEE keeps only the higher of the change fee and the no-show fee,
                    // NSHOW charges the no-show fee only, and anything else keeps both.
                    if (dblDepartureDiffHours < frbuniqueSectors1.NoShowHours)
                    {
                        if (frbuniqueSectors1.NoShowRule == "HFEE")
                        {
                            // Example: a change fee of 100 against a no-show fee of 150 keeps the
                            // no-show fee and sets the change fee to "0". A tie also goes to the
                            // no-show fee, because the test is strictly greater.
                            if (totalCF > mFareFiled.noShowAmount)
                            {
                                mFareFiled.changeFeeAmount = totalCF + "";
                                mFareFiled.domChangeFeeCurrency = rDomCFC;
                                mFareFiled.domChangeFeeAmount = domCF + "";
                                mFareFiled.noShowAmount = 0;

                                lblChangeFee.Text = "Higher fee is charged - Change Fee";
                            }
                            else
                            {
                                mFareFiled.noShowAmount = frbuniqueSectors1.NoShowAmount;
                                mFareFiled.changeFeeAmount = "0";
                                lblChangeFee.Text = "Higher fee is charged - No show Fee";
                            }
                        }
                        else if (frbuniqueSectors1.NoShowRule == "NSHOW")
                        {
                            mFareFiled.noShowAmount = frbuniqueSectors1.NoShowAmount;
                            mFareFiled.changeFeeAmount = "0";

                        }
                        else
                        {
                            mFareFiled.noShowAmount = frbuniqueSectors1.NoShowAmount;
                        }
                    }
                }
                // Stores the "~"-joined method list built in the loop.
                mFareFiled.FQMethod = strNoChangeFee;
                // fbreak is the last break handled: the last unchanged break of the HFAFC pass
                // when that pass ran, otherwise the last fare break. Controls are enabled only
                // when its NoShowHigherRule is null and some fee is above zero.
                if (fbreak != null && fbreak.NoShowHigherRule == null && (totalCF > 0.0 || domCF > 0.0))
                {
                    grpChangeFee.Enabled = true;
                    lblChgFeeMode.Visible = true;

                    // The service tax choice stays disabled in the "Post Issuance Facilitator"
                    // application.
                    if (MIRETOR.clsCommon.GlbStrApp != "Post Issuance Facilitator")
                    {
                        cmbServiceTax.Enabled = true;
                    }
                }
                else
                {
                    grpChangeFee.Enabled = false;
                    lblChgFeeMode.Visible = false;
                    cmbServiceTax.Enabled = false;
                }
                return strChangeFee;
            // The empty block after retChngFee lets the CHANGES NOT PERMITTED jump fall through to
            // the final return.
            retChngFee:
                { }
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace and inner exception, then
                // swallowed. The caller gets strChangeFee as it stood, which is empty unless
                // changes were found not permitted.
                MIRETOR.clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
            }
            return strChangeFee;
        }

    }

}
