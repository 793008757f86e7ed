/*
 * Works out the cancellation charge for refunding the current ticket by asking the reservation
 * host for fare displays and category 16 rule text, then parsing the replies. GetCancellationFee
 * drives the process. For each remaining fare break it builds fare display commands from
 * TicketDetails and retries several variants until a display line matches the break's amount. It
 * then hands that line's rule text to GetCAT16CancellationFee, which writes fee, currency, method
 * and remarks onto the fareBreak. The breaks are grouped by PUid, combined by fee method,
 * converted to the local currency and given service fee and RAF values. GetSegCanHourDifference
 * and GetIndianDateTime rebuild hours to departure from the booking history for the no-show check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MIRETOR.Entity;
using System.Text.RegularExpressions;
using HostAccess;
using MIRETOR.DB;

namespace MIRETOR.ReissueRefundRule
{
    /// <summary>
    /// RefundRule keeps no fields of its own. Ticket data comes from TicketDetails and host
    /// commands go through clsFP, so a call to GetCancellationFee works on whatever ticket
    /// TicketDetails holds at that moment.
    /// </summary>
    class RefundRule : RuleEngine
    {
        /// <summary>
        /// Reads one fare component's penalty text, whose display lines are joined by "@", and
        /// writes the outcome onto fbreak. The outcome is a zero fee, a NONREF remark, or a
        /// currency, amount and ChangeFeeMethod. Unlike GetCAT16CancellationFee it gives GetFee and
        /// noShow a day count, and it does not look at admin fees, no-show charge lines or NOTE
        /// sections. It returns after the first fee line or fee block it handles.
        /// </summary>
        private void GetCAT16CancellationFeeOld(string gdResult, fareBreak fbreak, string searchDepartureType,ref double YQAmt, string BaseFare,string PaxType, int diffInDays)
        {
            try
            {
                string gdResultLine = string.Empty;
                bool isDepartureTypeFound = false;
                string CATLine = string.Empty;
                bool isCancelSeqFound = false;
                // Different phrasings of the departure condition are rewritten to BEFORE DEPARTURE
                // and AFTER DEPARTURE, so the section check and block search below only need those
                // two strings.
                gdResult = gdResult.Replace("PRIOR TO DATE OF DEPARTURE", "BEFORE DEPARTURE");
                gdResult = gdResult.Replace("AFTER DATE OF DEPARTURE ", "AFTER DEPARTURE");
                gdResult = gdResult.Replace("BEFORE FIRST FLIGHT DEPARTURE", "BEFORE DEPARTURE");
                gdResult = gdResult.Replace("AFTER FIRST FLIGHT DEPARTURE", "AFTER DEPARTURE");
                gdResult = gdResult.Replace("TICKET IS NON-REFUNDABLE IN CASE OF NO SHOW", "");
                // Public-rule wording only sets ReferPublicRule. Parsing continues, so the fare
                // can still get a fee from its own text.
                if (gdResult.Contains("Refer to the Public") || gdResult.Contains("Refer to the Published") ||
                    gdResult.Contains("REFER TO PUBLIC") || gdResult.Contains("REFER TO Published"))
                {
                    fbreak.ReferPublicRule = true;
                }

                KeyValuePair<string, string> fees;
                // Element 0 of the split is the display's first line. Every FindIndex below starts
                // at index 1, so none of them can match element 0.
                string[] gdresultLine = gdResult.Split(new string[] { "@" }, StringSplitOptions.None);
                // Returns with fbreak untouched. If ChangeFeeCurrency is still null,
                // GetCancellationFee leaves this break out of the fee total.
                if (gdResult.Contains("CATEGORY NOT FOUND"))
                {
                    return;
                }
                // The infant exemption phrases include the "@" and padding of a wrapped display
                // line, so they only match when the host breaks the sentence at exactly that
                // point.
                if (PaxType == "INF" &&
                    (gdResult.Contains("NO RE-VALIDATION OR CANCELLATION FEE WOULD BE        @          APPLICABLE ON INFANT TICKETS")
                    || gdResult.Contains("NO PENALTY FOR INFANT WITHOUT A SEAT") ||
                    gdResult.Contains("INFANT NOT OCCUPYING A SEAT IS EXEMPTED")
                    ))
                {
                    fbreak.ChangeFeeCurrency = "INR";
                    fbreak.ChangeFeeAmount = 0;
                    return;
                }

                // Forfeit wording anywhere in the text marks the fare NONREF with no fee.
                // GetCancellationFee copies that remark to its result and, for application country
                // IN, charges the ticket base fare.
                if (gdResult.Contains("REFUNDABLE - TOTAL BASIC FARE WILL BE FORFEITED") || gdResult.Contains("CHANGES NOT PERMITTED IN CASE OF CANCEL"))
                {
                    fbreak.Remark = "NONREF";
                    return;
                }

                if (gdResult.Contains("NO CANCELLATION FEE FOR REFUND PERMITTED"))
                {
                    fbreak.ChangeFeeCurrency = "INR";
                    fbreak.ChangeFeeAmount = 0;
                    return;
                }

                int seqIndex = -1;
                int startIndex = 0;
                // The section header is matched by its exact leading spaces and trailing padding.
                // If neither header form is found, startIndex stays -1.
                startIndex = Array.FindIndex(gdresultLine, 1, w => w.StartsWith("  CANCELLATIONS                           "));
                if (startIndex == -1)
                {
                    startIndex = Array.FindIndex(gdresultLine, 1, w => w.StartsWith("  CHANGES/CANCELLATIONS        "));
                }
                // Skip with -1 skips nothing, so without a header the whole text is checked.
                // Unless the section mentions both BEFORE DEPARTURE and AFTER DEPARTURE, the
                // departure filter is dropped. Then any later line that is neither a header nor a
                // per-ticket charge line opens the fee block.
                string gdresult = String.Join("@", gdresultLine.Skip(startIndex));
                if (!gdresult.Contains("BEFORE DEPARTURE") || !gdresult.Contains("AFTER DEPARTURE"))
                {
                    searchDepartureType = "ANY TIME";
                    isDepartureTypeFound = true;
                }
                if (startIndex == -1) startIndex = 0;
                // Lines are padded to 64 characters so padded phrases such as "ANY TIME  " still
                // match at the end of a short line. The loop stops before the last split element.
                for (int i = startIndex; i < gdresultLine.Length - 1; i++)
                {
                    CATLine = gdresultLine[i].PadRight(64);
                    // A CANCELLATIONS header sets isCancelSeqFound. A line saying CANCELLATIONS
                    // PERMITTED is excluded here so it can reach the block branch instead.
                    if ((CATLine.Contains("CANCELLATIONS") || CATLine.Contains("CHANGES/CANCELLATIONS")) && !CATLine.Contains("CANCELLATIONS PERMITTED"))
                    {
                        isCancelSeqFound = true;
                    }
                    else if (CATLine.Contains("PER TICKET CHARGE") && CATLine.Contains("FOR REFUND") || (CATLine.Contains("CHARGE")
                    && CATLine.Contains("FOR CANCEL")))
                    {
                        fees = GetFee(CATLine, diffInDays);
                        fbreak.ChangeFeeCurrency = fees.Key;
                        if (fees.Value.Length > 0)
                        {
                            fbreak.ChangeFeeAmount = Convert.ToDouble(fees.Value);
                            fbreak.ChangeFeeMethod = "HFCFC";
                        }
                        return;
                    }
                    else if ((isDepartureTypeFound || CATLine.Contains(searchDepartureType) || CATLine.Contains("ANYTIME") ||
                        CATLine.Contains("ANY TIME  ") || CATLine.Contains("BEFORE/AFTER DEPARTURE") || (CATLine.Contains("CHARGE INR") && CATLine.Contains("FOR CANCEL/REFUND"))
                        || CATLine.Contains("CANCELLATIONS PERMITTED FOR CANCEL/REFUND")) && isCancelSeqFound)
                    {
                        if (searchDepartureType == "BEFORE DEPARTURE")
                        {
                            seqIndex = Array.FindIndex(gdresultLine, i, w => w.Contains("AFTER DEPARTURE")) + 1;
                        }
                        if (seqIndex <= 0)
                        {
                            seqIndex = gdresultLine.Length - 1;
                        }

                        // Trimmed lines are joined with single spaces so sentences wrapped across
                        // display lines can be matched as one string. As a result, gdResultLine
                        // starts with a space.
                        gdResultLine = "";
                        for (int j = i; j < seqIndex; j++)
                        {
                            gdResultLine = gdResultLine + " " + gdresultLine[j].Trim();
                        }

                        if (gdResultLine.Contains("REFUNDABLE - TOTAL BASIC FARE WILL BE FORFEITED"))
                        {
                            fbreak.Remark = "NONREF";
                            return;
                        }

                        fbreak.DepartureType = searchDepartureType;
                        // Nil-fee wording sets a zero INR fee. Unlike the per-ticket branch it
                        // does not return, so the caps and method choice below still run.
                        if (gdResultLine.Contains("CHANGES ARE PERMITTED WITHOUT PENALTY")||
                            gdResultLine.Contains("REFUND FEE - NIL") || gdResultLine.Contains("NIL CANCELLATION") || gdResultLine.Contains("NO CHANGE FEE"))
                        {
                            fbreak.ChangeFeeCurrency = "INR";
                            fbreak.ChangeFeeAmount = 0;
                        }
                        else
                        {
                            // The fee is taken only when GetFee's Value passes
                            // clsCommon.IsNumaric. Otherwise currency and amount keep their
                            // earlier values.
                            fees = GetFee(gdResultLine, diffInDays);
                            if (clsCommon.IsNumaric(fees.Value))
                            {
                                fbreak.ChangeFeeCurrency = fees.Key;
                                if (fees.Value.Length > 0)
                                {
                                    fbreak.ChangeFeeAmount = Convert.ToDouble(fees.Value);
                                }
                            }
                        }
                        if (gdResultLine.Contains("CANCELLATIONS PERMITTED FOR CANCEL/REFUND") && gdResultLine.Contains("NIL CANCELLATION CHARGES"))
                        {
                            fbreak.ChangeFeeCurrency = "INR";
                            fbreak.ChangeFeeAmount = 0;
                        }
                        if ((gdResultLine.Contains("BASE FARE PLUS FUEL SURCHARGE OR CANCELLATON/REFUND FEES WHICHEVER IS LOWER WILL BE DEDUCTED WHEN PROCESSING REFUND")
                            ||gdResultLine.Contains("BASE FARE FUEL SURCHARGE OR CANCELLATON/REFUND FEES WHICHEVER IS LOWER WILL BE DEDUCTED WHEN PROCESSING REFUND"))&& fbreak.airline == "~9W")
                        {

                            if(fbreak.ChangeFeeAmount > Convert.ToDouble(BaseFare)+ YQAmt)
                            {
                                fbreak.ChangeFeeAmount = Convert.ToDouble(BaseFare) + YQAmt;
                            }

                        }
                        // For the listed carrier codes the fee is capped at the base fare alone.
                        // Both the CANCELLATON and CANCELLATION spellings are matched.
                        if ((gdResultLine.Contains("OR BASIC FARE WHICH EVER IS LOWER") && fbreak.airline == "~AI") || (gdResultLine.Contains("BASE FARE OR CANCELLATON/REFUND FEES WHICHEVER IS LOWER") && fbreak.airline == "~UK") || (gdResultLine.Contains("BASE FARE OR CANCELLATION/REFUND FEES WHICHEVER IS LOWER") && fbreak.airline == "~UK"))
                        {
                            Double baseFare = Convert.ToDouble(BaseFare);
                            if(baseFare < Convert.ToDouble(fbreak.ChangeFeeAmount))
                            {
                                fbreak.ChangeFeeAmount = baseFare ;
                            }
                                
                        }
                        // The first matching phrase decides ChangeFeeMethod, and HFCFC is the
                        // default. GetCancellationFee takes a pricing unit's highest fee for
                        // HFCFC, HFAFC and MRF, and sums the unit for SCFC.
                        if (gdResultLine.Contains("HIGHEST FEE OF ALL FARE COMPONENTS") || gdResultLine.Contains("STRICTER FARE CONDITIONS WILL APPLY"))
                        {
                            fbreak.ChangeFeeMethod = "HFAFC";
                        }
                        else if (gdResultLine.Contains("HIGHEST PENALTY OF ALL CHANGED FARE COMPONENTS") || gdResultLine.Contains("HIGHEST CHANGE FEE FOR ONLY CHANGED FARE COMPONENTS"))
                        {
                            fbreak.ChangeFeeMethod = "HFCFC";
                        }
                        else if (gdResultLine.Contains("INCASE OF COMBINATIONS BETWEEN MULTIPLE FARES THE MOST RESTRICTIVE CONDITIONS WILL BE APPLICABLE"))
                        {
                            fbreak.ChangeFeeMethod = "MRF";
                        }
                        else if (gdResultLine.Contains("PER SECTOR") || gdResultLine.Contains("PER COUPON") || gdResultLine.Contains("PER CHANGE") || gdResultLine.Contains("PER FARE COMPONENT"))
                        {
                            fbreak.ChangeFeeMethod = "SCFC";
                        }
                        else if ((fbreak == null || fbreak.ChangeFeeCurrency == "") && gdResultLine.Contains("CHANGES NOT PERMITTED") && !gdResultLine.Contains("NAME CHANGE NOT PERMITTED"))
                        {
                            fbreak.ChangeFeeMethod = "CNP";
                        }
                        else
                        {
                            fbreak.ChangeFeeMethod = "HFCFC";
                        }
                        // The joined block and the day count go to noShow before returning.
                        // GetCancellationFee later reads NoShowRule, NoShowRemark, NoShowRemark2
                        // and NoShowAmount from the same fareBreak.
                        noShow(gdResultLine, fbreak, diffInDays);
                        return;
                    }
                }
            }
            catch
            {
                throw;
            }
        
        }

        /// <summary>
        /// Parses one fare component's category 16 text, with lines joined by "@", and writes a
        /// fee, currency, method, remark, no-show amount or Raf onto fbreak. Checks run in a fixed
        /// order, and most outcomes return at once: short reply, missing category, infant
        /// exemption, forfeit wording, then a line scan that handles per-ticket charge lines and
        /// fee blocks. IsLowerFare reports whether a base-fare cap clause matched.
        /// </summary>
        private void GetCAT16CancellationFee(string gdResult, fareBreak fbreak, string searchDepartureType, ref double YQAmt, 
            string BaseFare, string PaxType, int diffInHours,string AirlineCode,string AccountCode, out bool IsLowerFare)
        {
            try
            {
                // The out parameter is assigned first so every return path, including the early
                // ones, leaves it set, as C# requires before the method exits.
                IsLowerFare = false;
                string gdResultLine = string.Empty;
                bool isDepartureTypeFound = false;
                string CATLine = string.Empty;
                bool isCancelSeqFound = false;
                // isCancelHoursfound is set once a fee block opens, or when a BEFORE/AFTER
                // DEPARTURE line follows a NOTE; it gates the per-ticket charge lines below.
                // isLastNote records that a NOTE line has been passed. IsFeeTypeRight goes false
                // when a charge is written just before a fee phrase, which stops nil wording from
                // zeroing the fee.
                bool isCancelHoursfound = false;
                bool isLastNote = false;
                bool IsFeeTypeRight = true;
                // Departure phrasings are reduced to BEFORE DEPARTURE and AFTER DEPARTURE, and
                // both spellings of the no-show sentence are deleted. Without that deletion, the
                // scan's check for TICKET IS NON REFUNDABLE would mark the whole fare NONREF.
                gdResult = gdResult.Replace("PRIOR TO DATE OF DEPARTURE", "BEFORE DEPARTURE");
                gdResult = gdResult.Replace("AFTER DATE OF DEPARTURE ", "AFTER DEPARTURE");
                gdResult = gdResult.Replace("BEFORE FIRST FLIGHT DEPARTURE", "BEFORE DEPARTURE");
                gdResult = gdResult.Replace("AFTER FIRST FLIGHT DEPARTURE", "AFTER DEPARTURE");
                gdResult = gdResult.Replace("TICKET IS NON-REFUNDABLE IN CASE OF NO SHOW", "");
                gdResult = gdResult.Replace("TICKET IS NON-REFUNDABLE IN CASE OF NO-SHOW", "");
                if (gdResult.Contains("Refer to the Public") || gdResult.Contains("Refer to the Published") ||
                    gdResult.Contains("REFER TO PUBLIC") || gdResult.Contains("REFER TO Published"))
                {
                    fbreak.ReferPublicRule = true;
                }
               
                KeyValuePair<string, string> fees;
                string[] gdresultLine = gdResult.Split(new string[] { "@" }, StringSplitOptions.None);

                // A reply with two or three elements is treated as a message: element 1 becomes
                // the remark and nothing else is set. For example, "HEADER@TEXT@" splits into
                // three elements and gives the remark "TEXT".
                if (gdresultLine.Length < 4 && gdresultLine.Length > 1)
                {
                    fbreak.Remark = gdresultLine[1];
                    return;
                }

                if (gdResult.Contains("CATEGORY NOT FOUND"))
                {
                    return;
                }
                // The call in GetCancellationFee passes "ADULT" when TicketDetails.PaxType is
                // null, so ToUpper has a string to work on there.
                if ((PaxType == "INF" || PaxType.ToUpper() == "INFANT") &&
                    (gdResult.Contains("NO RE-VALIDATION OR CANCELLATION FEE WOULD BE        @          APPLICABLE ON INFANT TICKETS")
                    || gdResult.Contains("NO PENALTY FOR INFANT WITHOUT A SEAT") ||
                    gdResult.Contains("INFANT NOT OCCUPYING A SEAT IS EXEMPTED") ||
                    gdResult.Contains("INFANT NOT OCCUPYING A SEAT IS     @          EXEMPTED.")||
                    gdResult.Contains("NO RE-VALIDATION OR CANCELLATION FEE WOULD BE APPL   @          ICABLE ON INFANT TICKETS")
                    ))
                {
                    fbreak.ChangeFeeCurrency = "INR";
                    fbreak.ChangeFeeAmount = 0;
                    return;
                }
                
                // A no-show charge line is looked up before any fee parsing; lines mentioning ROLL
                // OVER are skipped. Its currency goes into ChangeFeeCurrency at once, so a break
                // can carry a currency from this line alone even if no fee block is found.
                // NoShowAmount is set only when both currency and amount came back.
                int noShowSeq = Array.FindIndex(gdresultLine, 1, w => w.Contains("CHARGE") && (w.Contains("NO SHOW") || w.Contains("NO-SHOW")) && !w.Contains("ROLL OVER"));
                if (noShowSeq > -1)
                {
                    fees = GetFee(gdresultLine[noShowSeq], diffInHours);
                    fbreak.ChangeFeeCurrency = fees.Key;
                    if (fees.Value.Length > 0 && fees.Key.Length > 0)
                    {
                        fbreak.NoShowAmount = Convert.ToDouble(fees.Value);
                    }
                }
                // This second infant check also matches the unwrapped wording, but only for
                // PaxType "INF".
                if (PaxType == "INF" &&
                    (gdResult.Contains("NO RE-VALIDATION OR CANCELLATION FEE WOULD BE APPLICABLE ON INFANT TICKETS")
                    || gdResult.Contains("NO RE-VALIDATION OR CANCELLATION FEE WOULD BE        @          APPLICABLE ON INFANT TICKETS") ||
                    gdResult.Contains("NO PENALTY FOR INFANT WITHOUT A SEAT")
                    ))
                {
                    fbreak.ChangeFeeCurrency = "INR";
                    fbreak.ChangeFeeAmount = 0;
                    return;
                }
                // noShowRefund keeps no-show wording found anywhere in the text. It is appended to
                // the block given to noShow, so noShow sees it even when the sentence lies outside
                // that block. If both phrases occur, the second replaces the first.
                string noShowRefund = string.Empty;
                if (gdResult.Replace("-", " ").Contains("NO SHOW   NON REFUNDABLE IN CASE OF CANCELLATION"))
                {
                    noShowRefund = "NO SHOW NON REFUNDABLE IN CASE OF CANCELLATION";
                }
                if (gdResult.Replace("-", " ").Contains("BE APPLICABLE IN ADDITION TO THE NO SHOW PENALTY"))
                {
                    noShowRefund = "BE APPLICABLE IN ADDITION TO THE NO SHOW PENALTY";
                }
                // Removing "@" and collapsing runs of whitespace rejoins wrapped sentences. For
                // example, "TWO HOURS OF   @   FLIGHT" becomes "TWO HOURS OF FLIGHT".
                string gdResult1 = Regex.Replace(gdResult.Replace("@", ""), @"\s{2,}", " ");

                //*ADMIN FEE APPLICABLE
                Regex regxAF = new Regex(@"ADMIN FEE\s([A-Za-z]{3})\s([0-9]{0,10})\sAPPLICABLE");
                // The pattern needs ADMIN FEE, a three-letter currency, up to ten digits and
                // APPLICABLE, as in "ADMIN FEE INR 500 APPLICABLE". The amount goes into Raf only
                // with a non-empty account code and AirlineCode "UK". GetCancellationFee reads
                // that Raf for domestic tickets issued after its cut-off date.
                int seqIndex3 = Array.FindIndex(gdresultLine, 1, w => regxAF.IsMatch(w));
                if (AccountCode != "" && AirlineCode == "UK" && seqIndex3 > -1 && gdresultLine.Length > seqIndex3)
                {
                    fees = GetFee(gdresultLine[seqIndex3], diffInHours);
                    fbreak.ChangeFeeCurrency = fees.Key;
                    if (fees.Value.Length > 0 && fees.Key.Length > 0)
                    {
                        fbreak.Raf = Convert.ToDouble(fees.Value);
                    }

                }
              
                // This check uses gdResult1, so the sentence matches even when it is wrapped. It
                // appends TWO HOURS OF FLIGHT DEPARTURE to noShowRefund for noShow to find.
                if (gdResult1.Replace("-", " ").Contains("TWO HOURS OF FLIGHT DEPARTURE.ANY CHANGES MADE TO THE RESERVATION WITHIN TWO HOURS OF FLIGHT DEPARTURE WILL BE TREATED AS NO SHOW"))
                {
                    noShowRefund = noShowRefund + " TWO HOURS OF FLIGHT DEPARTURE";
                }
                
                // Forfeit wording, or CHANGES NOT PERMITTED IN CASE OF CANCEL, anywhere in the
                // text marks the fare NONREF and skips the fee search.
                if (gdResult.Contains("REFUNDABLE - TOTAL BASIC FARE WILL BE FORFEITED") || gdResult.Contains("CHANGES NOT PERMITTED IN CASE OF CANCEL"))
                {
                    fbreak.Remark = "NONREF";
                    return;
                }

                // seqIndex starts at 0 here, and the block branch treats 0 as meaning no end line
                // was found.
                int seqIndex = 0;
                int startIndex = 0;
                // Three header forms are tried in turn. If none is found, the scan starts at
                // element 0.
                startIndex = Array.FindIndex(gdresultLine, 1, w => w.StartsWith("  CANCELLATIONS                           "));
                if (startIndex == -1) startIndex = Array.FindIndex(gdresultLine, 1, w => w.TrimStart().StartsWith("CANCELLATIONS            "));
                if (startIndex == -1) startIndex = Array.FindIndex(gdresultLine, 1, w => w.StartsWith("  CHANGES/CANCELLATIONS        "));
                if (startIndex == -1) startIndex = 0;
                string gdresult = String.Join("@", gdresultLine.Skip(startIndex));
                // Unless the section mentions both BEFORE DEPARTURE and AFTER DEPARTURE, the
                // departure filter is dropped and the fee block runs to the end of the text.
                if (!gdresult.Contains("BEFORE DEPARTURE") || !gdresult.Contains("AFTER DEPARTURE"))
                {
                    searchDepartureType = "ANY TIME";
                    isDepartureTypeFound = true;
                }
                // Lines are padded to 64 characters so padded phrases still match at the end of a
                // short line. The last split element is not scanned.
                for (int i = startIndex; i < gdresultLine.Length - 1; i++)
                {
                    CATLine = gdresultLine[i].PadRight(64);

                    // Any scanned line saying the ticket is non refundable, with or without the
                    // hyphen, ends parsing with a NONREF remark.
                    if (CATLine.Replace("-", " ").Contains("TICKET IS NON REFUNDABLE"))
                    {
                        fbreak.Remark = "NONREF";
                        return;
                    }
                    if (CATLine.Contains("NOTE-") || CATLine.Contains("NOTE -"))
                    {
                        isLastNote = true;
                    }
                    // Header lines only set isCancelSeqFound. The charge checks in the else branch
                    // run only on non-header lines.
                    if (CATLine.StartsWith("  CANCELLATIONS                           "))
                        
                    {
                        isCancelSeqFound = true;
                    }
                    else if (CATLine.StartsWith("  CHANGES/CANCELLATIONS        ") || CATLine.StartsWith("          CANCELLATIONS                             ")
                        || CATLine.TrimStart().StartsWith("CANCELLATIONS                        "))
                    {
                        isCancelSeqFound = true;
                    }
                    else
                    {
                        // A nil refund line counts only once isCancelHoursfound is set.
                        if (isCancelHoursfound && (CATLine.Contains("NO CANCELLATION FEE FOR REFUND")))
                        {
                            fbreak.ChangeFeeCurrency = "INR";
                            fbreak.ChangeFeeAmount = 0;
                            return;
                        }
                        // && binds tighter than ||, so there are three ways in. The first is a
                        // per-ticket refund or cancel charge after isCancelHoursfound. The second
                        // is a GST-inclusive charge after both flags. The third is a per-ticket
                        // charge FOR CANCEL/REFUND, which needs no flag. Each returns after this
                        // one line, and HFCFC is set only when currency and amount both came back.
                        if (isCancelHoursfound && CATLine.Contains("PER TICKET CHARGE") && (CATLine.Contains("FOR REFUND") ||
                            (CATLine.Contains("CHARGE") && CATLine.Contains("FOR CANCEL"))) 
                            || (isCancelHoursfound && CATLine.Contains("CHARGE") && CATLine.Contains("INCLUSIVE OF GST") && isCancelSeqFound) || (CATLine.Contains("PER TICKET CHARGE") && CATLine.Contains("FOR CANCEL/REFUND")))
                        {
                            fees = GetFee(CATLine, diffInHours);
                            fbreak.ChangeFeeCurrency = fees.Key;
                            if (fees.Value.Length > 0 && fees.Key.Length>0)
                            {
                                fbreak.ChangeFeeAmount = Convert.ToDouble(fees.Value);
                                fbreak.ChangeFeeMethod = "HFCFC";                                
                            }
                            return;
                        }                        
                    }
                    // After a NOTE, a BEFORE/AFTER DEPARTURE line only sets isCancelHoursfound and
                    // does not open a block. Charge lines under the note are then read one at a
                    // time by the checks above.
                    if (isLastNote && CATLine.Contains("BEFORE/AFTER DEPARTURE"))
                    {
                        isCancelHoursfound = true;
                    }
                    else if ((isDepartureTypeFound || CATLine.Contains(searchDepartureType) || CATLine.Contains("ANYTIME") ||
                        CATLine.Contains("ANY TIME  ") || CATLine.Contains("BEFORE/AFTER DEPARTURE") || (CATLine.Contains("CHARGE INR") && CATLine.Contains("FOR CANCEL/REFUND"))
                        || CATLine.Contains("CANCELLATIONS PERMITTED FOR CANCEL/REFUND")) && isCancelSeqFound)
                    {
                        if (searchDepartureType == "BEFORE DEPARTURE")
                        {
                            seqIndex = Array.FindIndex(gdresultLine, i, w => w.Contains("AFTER DEPARTURE") ) + 1;
                        }
                        isCancelHoursfound = true;
                        if (seqIndex == 0 || isDepartureTypeFound)
                        {
                            seqIndex = gdresultLine.Length - 1;
                        }

                        gdResultLine = "";
                        for (int j = i; j < seqIndex; j++)
                        {
                            gdResultLine = gdResultLine + " " + gdresultLine[j].Trim();
                        }

                        if (gdResultLine.Contains("REFUNDABLE - TOTAL BASIC FARE WILL BE FORFEITED"))
                        {
                            fbreak.Remark = "NONREF";
                            return;
                        }
                        // seqIndex is reused here as a character position in gdResultLine. The 20
                        // characters before FOR CANCEL/REISSUE, or failing that INCLUSIVE OF GST,
                        // are checked for CHARGE. At position 50 that means characters 30 to 49;
                        // at position 10, only 0 to 9. A charge found there makes IsFeeTypeRight
                        // false.
                        seqIndex = gdResultLine.IndexOf("FOR CANCEL/REISSUE");
                        if(seqIndex < 0)
                        {
                            seqIndex = gdResultLine.IndexOf("INCLUSIVE OF GST");
                        }
                        
                        if (seqIndex > 0)
                        {
                            string nextNoteLine = gdResultLine.Substring(Math.Max(0, seqIndex - 20), Math.Min(20, seqIndex));
                            if (nextNoteLine.Contains("CHARGE"))
                            {
                                IsFeeTypeRight = false;
                            }
                        }
                        // DepartureType records which filter was applied; it is ANY TIME when the
                        // filter was dropped.
                        fbreak.DepartureType = searchDepartureType;
                        // Nil wording sets a zero INR fee and returns, skipping GetFee, the caps,
                        // the method choice and noShow.
                        if ((gdResultLine.Contains("CHANGES ARE PERMITTED WITHOUT PENALTY") ||
                            gdResultLine.Contains("REFUND FEE - NIL") || gdResultLine.Contains("NIL CANCELLATION") || gdResultLine.Contains("NIL REFUND")
                            || gdResultLine.Contains("NO CANCELLATION FEE")) && IsFeeTypeRight)
                        {
                            fbreak.ChangeFeeCurrency = "INR";
                            fbreak.ChangeFeeAmount = 0;
                            return;
                        }

                        // The currency is written even when GetFee finds no amount. The amount
                        // changes only when both parts are non-empty.
                        fees = GetFee(gdResultLine, diffInHours);
                        fbreak.ChangeFeeCurrency = fees.Key;
                        if (fees.Value.Length > 0 && fees.Key.Length > 0)
                        {
                            fbreak.ChangeFeeAmount = Convert.ToDouble(fees.Value);
                        }
                        // NO CHANGE FEE zeroes the fee after GetFee without returning, so the
                        // caps, method choice and noShow still run.
                        if (gdResultLine.Contains("NO CHANGE FEE"))
                        {
                            fbreak.ChangeFeeCurrency = "INR";
                            fbreak.ChangeFeeAmount = 0;
                        }

                        if (gdResultLine.Contains("CANCELLATIONS PERMITTED FOR CANCEL/REFUND") && gdResultLine.Contains("NIL CANCELLATION"))
                        {
                            fbreak.ChangeFeeCurrency = "INR";
                            fbreak.ChangeFeeAmount = 0;
                        }
                        // For the carrier code tested here, a fee above base fare plus YQAmt is
                        // capped at that sum. For example, BaseFare "3000", YQAmt 500 and a fee of
                        // 4000 give 3500.
                        if ((gdResultLine.Contains("BASE FARE PLUS FUEL SURCHARGE OR CANCELLATON/REFUND FEES WHICHEVER IS LOWER WILL BE DEDUCTED WHEN PROCESSING REFUND") && fbreak.airline == "~9W") || (gdResultLine.Contains("BASE FARE FUEL SURCHARGE OR CANCELLATON/REFUND FEES WHICHEVER IS LOWER WILL BE DEDUCTED WHEN PROCESSING") && fbreak.airline == "~9W"))
                        {

                            if (fbreak.ChangeFeeAmount > Convert.ToDouble(BaseFare) + YQAmt)
                            {
                                fbreak.ChangeFeeAmount = Convert.ToDouble(BaseFare) + YQAmt;
                            }

                        }
                        // For the listed carrier codes the fee is capped at the base fare.
                        // IsLowerFare turns true whenever the clause matches, even if no cap was
                        // needed, and GetCancellationFee then caps SCFC sums at the base fare too.
                        if ((gdResultLine.Contains("OR BASIC FARE WHICH EVER IS LOWER") && fbreak.airline == "~AI") 
                            || (gdResultLine.Contains("BASE FARE OR CANCELLATON/REFUND FEES WHICHEVER IS LOWER") && fbreak.airline == "~UK")
                            || (gdResultLine.Contains("BASE FARE OR CANCELLATION/REFUND FEES WHICHEVER IS LOWER") && fbreak.airline == "~UK"))
                        {
                            Double baseFare = Convert.ToDouble(BaseFare);
                            if (baseFare < Convert.ToDouble(fbreak.ChangeFeeAmount))
                            {
                                fbreak.ChangeFeeAmount = baseFare;
                            }
                            IsLowerFare = true;
                        }
                        // The first matching phrase decides the method. SCFC applies only to
                        // breaks whose DomInt is "D", so per-sector wording on an international
                        // break falls through to the later checks.
                        if (gdResultLine.Contains("HIGHEST FEE OF ALL FARE COMPONENTS") || gdResultLine.Contains("STRICTER FARE CONDITIONS WILL APPLY"))
                        {
                            fbreak.ChangeFeeMethod = "HFAFC";
                        }
                        else if (gdResultLine.Contains("HIGHEST PENALTY OF ALL CHANGED FARE COMPONENTS") || gdResultLine.Contains("HIGHEST CHANGE FEE FOR ONLY CHANGED FARE COMPONENTS"))
                        {
                            fbreak.ChangeFeeMethod = "HFCFC";
                        }
                        else if (gdResultLine.Contains("INCASE OF COMBINATIONS BETWEEN MULTIPLE FARES THE MOST RESTRICTIVE CONDITIONS WILL BE APPLICABLE"))
                        {
                            fbreak.ChangeFeeMethod = "MRF";
                        }
                        else if ((gdResultLine.Contains("PER SECTOR") || gdResultLine.Contains("PER COUPON") || gdResultLine.Contains("PER CHANGE") || gdResultLine.Contains("PER FARE COMPONENT")) && fbreak.DomInt.ToUpper() == "D")
                        {
                            fbreak.ChangeFeeMethod = "SCFC";
                        }
                        else if ((fbreak == null || fbreak.ChangeFeeCurrency == "") && gdResultLine.Contains("CHANGES NOT PERMITTED") && !gdResultLine.Contains("NAME CHANGE NOT PERMITTED"))
                        {
                            fbreak.ChangeFeeMethod = "CNP";
                        }
                        else
                        {
                            fbreak.ChangeFeeMethod = "HFCFC";
                        }
                        // noShowRefund is appended so noShow also sees no-show wording from
                        // outside the block. GetCancellationFee reads the no-show fields for the
                        // first fare break afterwards.
                        noShow(gdResultLine + noShowRefund, fbreak, diffInHours);
                        return;
                    }
                }
            }
            catch
            {
                throw;
            }            
        }
        /// <summary>
        /// To Get Cancellation Fee
        /// </summary>
        public MIRETOR.Entity.RefundCharges GetCancellationFee(string ticketNo, string accountCode, string Applicationcountry)
        {
            // Error outcomes set ErrorDescription and return at once. Otherwise the result carries
            // the fee, its currency, ServiceFee, ServiceFeePercentage, RAF and possibly a NONREF
            // remark.
            MIRETOR.Entity.RefundCharges refundCharges = new MIRETOR.Entity.RefundCharges();
            string ticketIssueDate = string.Empty;
            string prevConfirmSchldDate = string.Empty;
            string departureType = string.Empty;
            List<PNRSegment> allItineraries = new List<PNRSegment>();
            string fareLadder = TicketDetails.FareLadder;
            string returnValue = string.Empty;
            string countryCode = clsCommon.glbCurrency;
            int SegCnt = 0;
            // The issue date is formatted as day, three-letter month and two-digit year, the form
            // used inside the fare display command.
            ticketIssueDate = Convert.ToDateTime(TicketDetails.TicketIssueDate).ToString("ddMMMyy");
            string platingCarrier = Convert.ToString(TicketDetails.PlattingCarrier);
            string vInfline = ticketNo.Substring(0, 3);

            // A VOID or LFTD coupon on any segment stops the calculation.
            PNRSegment voidSegment = (TicketDetails.PNRAllSegmentList.Where(x => x.Coupon == "VOID" || x.Coupon == "LFTD")).FirstOrDefault();
            if (voidSegment != null)
            {
                refundCharges.ErrorDescription = "NOT VALID FOR REFUND";
                return refundCharges;
            }

            string paxType = TicketDetails.PaxType;
            double diffInHours = 0;
            int diffInDays = 0;
            // The date in each fare display command starts as the first segment's flight date. A
            // fallback below can replace it for the rest of the loop.
            string platingCarrierCancelDate = Convert.ToDateTime(TicketDetails.PNRAllSegmentList[0].FlightDate).ToString("ddMMMyy");

            // Time to departure uses the first OPEN coupon, reading its DepartureTime as HHmm, so
            // "1430" gives 14:30. The cast applies before the division: 50.5 hours gives 50 / 24 =
            // 2 days. When departure has passed, diffInDays stays 0 while diffInHours is negative.
            PNRSegment OpenSegment = (TicketDetails.PNRAllSegmentList.Where(x => x.Coupon == "OPEN")).FirstOrDefault();
            if (OpenSegment != null)
            {
                DateTime OpenDeptTime = Convert.ToDateTime(OpenSegment.FlightDate);
                DateTime depDate = new DateTime(OpenDeptTime.Year, OpenDeptTime.Month, OpenDeptTime.Day, Convert.ToInt16(OpenSegment.DepartureTime.Substring(0, 2)), Convert.ToInt16(OpenSegment.DepartureTime.Substring(2, 2)), 0);
                diffInHours = (Convert.ToDateTime(depDate) - DateTime.Now).TotalHours;
                if (diffInHours > 0)
                {
                    diffInDays = (int)diffInHours / 24;

                }
            }
            else
            {
                refundCharges.ErrorDescription = "Unable to retrieve cancellation charges.No open segment exists in ticket.Check ticket coupon status.";
                return refundCharges;
            }
            Dictionary<string, Dictionary<string, string>> OSIList = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> OSIListNode = new Dictionary<string, string>();
            string cabinClass = string.Empty;
            string feeCurrency = string.Empty;

            // The pair's Key chooses the block search: "USED" looks for AFTER DEPARTURE wording,
            // and anything else for BEFORE DEPARTURE.
            var fareBrksegment = getFareBreakSegment();
            List<fareBreak> fareBreakSegments = fareBrksegment.Value;
            List<fareBreak> filteredfareBreakSegmentList = new List<fareBreak>();
            FareDspl fareDspl = null;
            string GDResult = string.Empty;
            string GDResultCheck = string.Empty;
            string GDResultCheck2 = string.Empty;

            if(fareBrksegment.Key == "USED")
            {
                departureType = "AFTER DEPARTURE";
            }
            else
            {
                departureType = "BEFORE DEPARTURE";
            }
            fareBreak fareBreak = null;
            fareBreak fBreakNoShow = null;
            string commandtoUse = string.Empty;
            string accountCodeSuffix = string.Empty;
            string airlinetoUse = string.Empty;
            string GDCommand = string.Empty;
            int PuId = 0;
            bool forcesms = false;
            bool platingreverse = false;
            double ticketYQAmt = 0;
            // Only fare breaks with an origin-destination whose SectorStatus is "O" are priced.
            fareBreakSegments = fareBreakSegments.Where(x => x.originDestination.Any(fb => fb.SectorStatus == "O")).ToList();
            bool islowerfare = false;
            
            for (int i = 0; i < fareBreakSegments.Count; i++)
            {
                SegCnt = 0;
                fareBreak = fareBreakSegments[i];
                // A break with PUid 0 takes the PUid of a break running the opposite way between
                // the same countries, so both directions fall into one pricing unit. Without such
                // a partner it gets the next number from a counter whose first value is 1.
                if (fareBreak.PUid == 00)
                {
                    fBreakNoShow = fareBreakSegments.Find(fb=> fb.fareBreakDestinationCountry == fareBreak.fareBreakoriginCountry
                     && fb.fareBreakoriginCountry== fareBreak.fareBreakDestinationCountry && fb.PUid != 00);
                    if (fBreakNoShow != null)
                    {
                        fareBreak.PUid = fBreakNoShow.PUid;
                    }
                    else
                    {
                        PuId = PuId + 1;
                        fareBreak.PUid = PuId;
                    }
                }
                // The retry flags, together with SegCnt above, are reset for each fare break, so
                // each fallback below is tried at most once per break.
                forcesms = false;
                platingreverse = false;
                bool isRuleFound = false;
                string[] platingCarriers = new string[0];
                // airline holds codes that each start with "~". Dropping the first character and
                // splitting turns "~XX~YY" into XX and YY, and each code is tried until a rule is
                // found. An empty airline leaves the list empty and the break unpriced.
                if (fareBreak != null && !string.IsNullOrWhiteSpace(fareBreak.airline))
                {
                    platingCarriers = fareBreak.airline.Substring(1).Split(new Char[] { '~' });
                }
                for (int idx = 0; idx < platingCarriers.Length; idx++)
                {
                    // The command tail is the cancel date, ".T", the issue date, "/", the carrier,
                    // "@", the fare basis of the first origin-destination, "*" and the passenger
                    // type (ADT when empty). "FD" and the city pair are put in front of it.
                    GDCommand = platingCarrierCancelDate + ".T" + ticketIssueDate + "/" + platingCarriers[idx] + "@" + fareBreak.originDestination[0].FareBasis + "*" + (paxType == "" ? "ADT" : paxType); 
                    // accountCodeSuffix is only ever set, never cleared, and is added to every
                    // command sent.
                    if (accountCode != "")
                    {
                        accountCodeSuffix = "/B:P-PRI-" + accountCode;
                    }

                    commandtoUse = "FD" + fareBreak.fareBreakorigin + fareBreak.fareBreakDestination + GDCommand;
                    // Commands for carrier code TR ask for the display in USD.
                    if (platingCarriers[idx] == "TR")
                    {
                        commandtoUse += "::USD";
                    }
                    
                    // Each pass sends commandtoUse and reads the reply. Passes that change the
                    // command end in continue, and the loop breaks once a rule is found or the
                    // fallbacks are used up. The fallback order is: reversed city pair, NUC or
                    // tax-included retries, an earlier issue date, the flight date of the first
                    // break with the same PUid, then the fare basis cut out of the command.
                    while (true)
                    {
                        GDResult = clsFP.SendCommandAndGetResult(commandtoUse + accountCodeSuffix);
                        fareBreak.GDCommand = commandtoUse + accountCodeSuffix;
                        // When no fares come back, the same request is sent again at once with
                        // origin and destination swapped.
                        if (GDResult.Contains("NO FARES FOUND FOR INPUT REQUEST"))
                        {
                            commandtoUse = "FD" + fareBreak.fareBreakDestination + fareBreak.fareBreakorigin + GDCommand;
                            fareBreak.GDCommand = commandtoUse + accountCodeSuffix;
                            if (platingCarriers[idx] == "TR")
                            {
                                commandtoUse += "::USD";
                            }
                            GDResult = clsFP.SendCommandAndGetResult(commandtoUse + accountCodeSuffix);
                        }
                        if (!GDResult.Contains("NO FARES FOUND FOR INPUT REQUEST"))
                        {
                            // GetFDLinenumber picks the display line matching the break's amount.
                            // A result of 0 means no line matched, and that drives the retries
                            // below.
                            int CATIndex = GetFDLinenumber(GDResult, fareBreak.amount);

                            // For a fare ladder in NUC, "/2" is tried first and then ":NUC".
                            // MileageRouting is passed to the matcher unless it is empty or "M".
                            if (fareLadder.Contains("NUC"))
                            {
                                if(CATIndex == 0)
                                {
                                    fareBreak.GDCommand = commandtoUse + "/2" + accountCodeSuffix;
                                    GDResult = clsFP.SendCommandAndGetResult(commandtoUse + "/2" + accountCodeSuffix);
                                    if (fareBreak.MileageRouting != "" && fareBreak.MileageRouting != "M")
                                    {
                                        CATIndex = GetFDLinenumber(GDResult, fareBreak.amount, fareBreak.MileageRouting);

                                    }
                                    else
                                    {
                                        CATIndex = GetFDLinenumber(GDResult, fareBreak.amount);
                                    }
                                }
                                if (CATIndex == 0)
                                {
                                    fareBreak.GDCommand = commandtoUse + ":NUC" + accountCodeSuffix;
                                    GDResult = clsFP.SendCommandAndGetResult(commandtoUse + ":NUC" + accountCodeSuffix);
                                    if (fareBreak.MileageRouting != "" && fareBreak.MileageRouting != "M")
                                    {
                                        CATIndex = GetFDLinenumber(GDResult, fareBreak.amount, fareBreak.MileageRouting);

                                    }
                                    else
                                    {
                                        CATIndex = GetFDLinenumber(GDResult, fareBreak.amount);
                                    }
                                }
                            }
                           
                           else if (CATIndex == 0 && GDResult.Contains("TAX INCLUDED**"))
                           {
                               GDCommand = platingCarrierCancelDate + ".T" + ticketIssueDate + "/" + platingCarriers[idx] + "/B@" + fareBreak.originDestination[0].FareBasis + "*" + (paxType == "" ? "ADT" : paxType);
                                string GDCommand2 = "FD" + fareBreak.fareBreakorigin + fareBreak.fareBreakDestination + GDCommand;
                                fareBreak.GDCommand = commandtoUse + accountCodeSuffix;
                                GDResult = clsFP.SendCommandAndGetResult(GDCommand2 + accountCodeSuffix);
                               CATIndex = GetFDLinenumber(GDResult, fareBreak.amount);
                           }
                            // Once per break, the request is sent again with the issue date one
                            // day earlier, "/B" added and the city pair reversed.
                            if(CATIndex == 0 && !forcesms)
                            {
                                GDCommand = platingCarrierCancelDate + ".T" + Convert.ToDateTime(ticketIssueDate).AddDays(-1).ToString("ddMMMyy") + "/" + platingCarriers[idx] + "/B@" + fareBreak.originDestination[0].FareBasis + "*" + (paxType == "" ? "ADT" : paxType);
                                commandtoUse = "FD" + fareBreak.fareBreakDestination + fareBreak.fareBreakorigin + GDCommand;
                                forcesms = true;
                                continue;
                            }
                            List<FareDspl> fareDisplay = new List<FareDspl>();
                            // A matched line fixes the rule: its number, command and fare basis
                            // are recorded, and the category 16 text for that line is fetched and
                            // parsed into this break.
                            if (CATIndex > 0)
                            {
                                SegCnt = 1;
                                fareBreak.RuleFound = true;
                                fareBreak.FDLineNo = CATIndex.ToString();
                                fareDspl = new FareDspl();
                                fareDspl.FDCommand = fareBreak.GDCommand;
                                fareDspl.FB = fareBreak.originDestination[0].FareBasis;
                                fareDisplay.Add(fareDspl);
                                // Tax is a struct, so a ticket without a YQ line gives the empty
                                // Tax here and 0.
                                double YQAmt = Convert.ToDouble(TicketDetails.TaxList.Where(x => x.TaxCode == "YQ").FirstOrDefault().TaxAmt);
                                string GDResultCat = GetCATData(CATIndex, 16);
                                // islowerfare is overwritten for each parsed break, so the SCFC
                                // cap below uses the value from the last one. The day count
                                // diffInDays is what GetFee and noShow receive from this call.
                                GetCAT16CancellationFee(GDResultCat, fareBreak, departureType, ref YQAmt, TicketDetails.BaseFare, TicketDetails.PaxType ?? "ADULT", diffInDays, platingCarrier, accountCode, out islowerfare);
                                // ClassDescription later supplies the cabin class used for the
                                // service fee and RAF.
                                fareBreak.ClassDescription = ServiceRequest.GetClassDescription(CATIndex);
                               if(i==0) //for first itinerary
                                {
                                    // Hours to departure are recomputed from the booking history
                                    // before the no-show thresholds are tested.
                                    GetSegCanHourDifference(OpenSegment, ref diffInHours);
                                    // && binds tighter than ||, so each rule pairs with its own
                                    // threshold, and any negative hour count qualifies. For
                                    // example, a fee of 3000 with NoShowAmount 500 becomes 3500
                                    // with ADD, stays 3000 with the forfeit remark, and becomes
                                    // 500 otherwise. A NONREF no-show remark only marks the
                                    // result.
                                    if (fareBreak.NoShowRule == "LESS THAN ONE HOUR" && diffInHours < 1 || fareBreak.NoShowRule == "LESS THAN TWO HOUR" && diffInHours < 2 ||
                                       fareBreak.NoShowRule == "LESS THAN 24 HOUR" && diffInHours < 24 || diffInHours < 0)
                                    {
                                        if (fareBreak.NoShowRemark2 == "NONREF" || fareBreak.NoShowRemark == "NONREF")
                                        {
                                            refundCharges.Remark = "NONREF";

                                        }
                                        else if (fareBreak.NoShowRemark == "ADD")
                                        {
                                            fareBreak.ChangeFeeAmount = fareBreak.ChangeFeeAmount + fareBreak.NoShowAmount;
                                        }
                                        else if (fareBreak.NoShowRemark == "100 PERCENT OF BASIC FARE WILL BE FORFEITED")
                                        {
                                        }
                                        else
                                        {
                                            fareBreak.ChangeFeeAmount = fareBreak.NoShowAmount;
                                        }

                                    }
                                }
                                // A NONREF remark on any break marks the whole result. With
                                // application country IN, the fee then becomes the base fare
                                // further down.
                                if (fareBreak.Remark == "NONREF")
                                {
                                    refundCharges.Remark = "NONREF";
                                }
                                isRuleFound = true;
                                // This break leaves the retry loop; the isRuleFound check after it
                                // leaves the carrier loop.
                                break;

                            }

                        }
                        else if (!platingreverse)
                        {
                            // Tried once per break. The date comes from the first break in
                            // fareBreakSegments with the same PUid, which can be this break
                            // itself, and the new date stays in platingCarrierCancelDate for later
                            // breaks.
                            fareBreak puFareBreak = fareBreakSegments.Find(fb => fb.PUid == fareBreak.PUid);
                            if (puFareBreak != null)
                            {
                                platingCarrierCancelDate = Convert.ToDateTime(puFareBreak.flightDate).ToString("ddMMMyy");
                                GDCommand = platingCarrierCancelDate + ".T" + ticketIssueDate + "/" + platingCarriers[idx] + "@" + fareBreak.originDestination[0].FareBasis + "*" + (paxType == "" ? "ADT" : paxType);
                                commandtoUse = "FD" + fareBreak.fareBreakorigin + fareBreak.fareBreakDestination + GDCommand;
                                platingreverse = true;
                                continue;
                            }
                        }

                        // Last fallback: the "@" and fare basis are cut out of the command, and
                        // "-" plus the fare basis's first letter is appended, so "...@MLOW*ADT"
                        // becomes "...*ADT-M". Setting SegCnt to 1 keeps this from repeating.
                        if (SegCnt == 0)
                        {
                            commandtoUse = "FD" + fareBreak.fareBreakorigin + fareBreak.fareBreakDestination + GDCommand;
                            string delArline = commandtoUse.Substring(commandtoUse.IndexOf("@"),commandtoUse.IndexOf("*")-commandtoUse.IndexOf("@") );
                            commandtoUse = "FD" + fareBreak.fareBreakorigin + fareBreak.fareBreakDestination + GDCommand.Replace(delArline, "") +"-"+ delArline.Substring(1, 1);
                            airlinetoUse = delArline.Replace("@", "");
                            SegCnt=1;
                            continue;
                        }
                            // All fallbacks are spent, so this carrier code is dropped and the
                            // next one is tried.
                            break;
                    }

                    if (isRuleFound)
                    {
                        break;
                    }
                }
            }

            // Only breaks that got a currency count, and their distinct PUids form the pricing
            // units. If there are none, a fixed error is returned.
            List<fareBreak> filteredFares = fareBreakSegments.Where(s => s.ChangeFeeCurrency != null).ToList();
            List<int> siDs = filteredFares.Select(m => m.PUid).Distinct().ToList();
            if (siDs.Count == 0)
            {
                refundCharges.ErrorDescription = "UNABLE TO RETRIEVE CANCELLATION CHARGES";
                return refundCharges;
            }

            List<fareBreak> fareBreakList = new List<fareBreak>();
            double finalFeeAmount = 0;
            double highestGCFees = 0;
            double highestGCLocalFees = 0;
            string finalFeeCurrency = string.Empty;
            string finalNSCurrency = string.Empty;
            
            

            List<fareBreak> filteredFareBreakList1 = null;
            // This list holds breaks whose currency is not "XXX". Only its count is used, by the
            // SCFC rule.
            List<fareBreak> filteredFareBreakList = filteredFares.Where(a => a.ChangeFeeCurrency != "XXX").Distinct().ToList();

            string countryC = countryCode;
            // Each pricing unit is processed once for each distinct ChangeFeeMethod among its
            // breaks, and the results add up in finalFeeAmount.
            foreach (var Pid in siDs)
            {
                fareBreakList = filteredFares.Where(s => s.PUid == Pid).ToList();
                List<string> chargetypes = fareBreakList.Select(m => m.ChangeFeeMethod).Distinct().ToList();

                foreach (string chargetype in chargetypes)
                {
                    highestGCFees = 0;
                    if (chargetype == "HFCFC" || chargetype == "HFAFC" ||  chargetype == "MRF")
                    {
                        // The highest fee is taken only while the total is still 0. For example, a
                        // unit whose highest fee is 3000 sets the total to 3000, and a later unit
                        // with 2500 adds nothing. The maximum runs over every break in the unit,
                        // whatever its method.
                        if (finalFeeAmount == 0)
                        {
                            double highestval = fareBreakList.Max(y => y.ChangeFeeAmount);
                            highestGCFees = Convert.ToDouble(highestval);
                            filteredFareBreakList1 = fareBreakList.Where(x => x.ChangeFeeAmount == highestval).ToList();

                            if (finalFeeCurrency == "")
                            {
                                // finalFeeCurrency comes from the first break with that highest
                                // fee, and only if no currency has been set yet.
                                finalFeeCurrency = filteredFareBreakList1[0].ChangeFeeCurrency;
                            }
                            
                            finalFeeAmount = finalFeeAmount + highestGCFees;
                        }
                    }

                    // NCHRG puts the local currency on the result when nothing has been priced
                    // yet.
                    if (chargetype == "NCHRG")
                    {
                        if (filteredFareBreakList1 == null)
                        {
                            finalFeeCurrency = countryC;
                        }
                    }

                    if (chargetype == "SCFC")
                    {
                        // SCFC sums the fee of every break in the unit. After a base-fare clause
                        // has matched, the sum is capped at the ticket base fare, so 2000 + 1500
                        // with a base fare of 3000 gives 3000.
                        double ChangeAmount = Convert.ToDouble(fareBreakList.Sum(t => Convert.ToDouble(t.ChangeFeeAmount)));
                        highestGCFees = Convert.ToDouble(ChangeAmount);
                        List<bool> isFeeNil = fareBreakList.Select(x => x.ChangeFeeCurrency != "XXX").ToList();
                        if (islowerfare && highestGCFees > Convert.ToDouble(TicketDetails.BaseFare))
                            highestGCFees = Convert.ToDouble(TicketDetails.BaseFare);

                        filteredFareBreakList1 = fareBreakList.Where(o => o.ChangeFeeCurrency != "XXX").ToList();
                        
                        if (finalFeeCurrency == "")
                        {
                            finalFeeCurrency = filteredFareBreakList1[0].ChangeFeeCurrency;
                        }
                        // When more than one priced break has a real currency and this unit's
                        // currency differs from the local currency, the total is labelled in the
                        // local currency. Amounts already added are not converted here.
                        if (filteredFareBreakList.Count > 1 && filteredFareBreakList1[0].ChangeFeeCurrency != countryC)
                        {
                            finalFeeCurrency = countryC;
                        }
                        finalFeeAmount = finalFeeAmount + highestGCFees;
                    }
                    // The local-fee subtotal grows only when the unit's currency is the local
                    // currency and both its origin and destination countries are INDIA.
                    if (filteredFareBreakList1 != null && filteredFareBreakList1[0].ChangeFeeCurrency == countryC && filteredFareBreakList1[0].fareBreakoriginCountry == "INDIA" && filteredFareBreakList1[0].fareBreakDestinationCountry == "INDIA")
                    {
                        highestGCLocalFees = highestGCLocalFees + highestGCFees;
                        finalNSCurrency = countryC;
                    }
                }
            }

            // The fee is labelled international if any priced break has DomInt "I", and domestic
            // otherwise. The chosen break's ClassDescription becomes the upper-case cabin class.
            fareBreak fbreakFee = filteredFares.FirstOrDefault(x => x.DomInt == "I");
            if (fbreakFee != null && fbreakFee.DomInt == "I")
            {
                returnValue = "I";
            }
            else
            {
                fbreakFee = filteredFares.FirstOrDefault(x => x.DomInt == "D");
                returnValue = "D";
            }
            if (fbreakFee.ClassDescription != null)
                cabinClass = fbreakFee.ClassDescription.ToUpper();

            
            double baseFareAmount = Convert.ToDouble(TicketDetails.BaseFare);
            if ((ticketYQAmt > 0) && Convert.ToDouble(finalFeeAmount) > (baseFareAmount + ticketYQAmt) && fareBreak.airline == "~9W" && returnValue == "D")
            {

                refundCharges.CancellationFeeAmount = baseFareAmount + ticketYQAmt;
                refundCharges.CancellationFeeCurrency = finalFeeCurrency;
            }
            else
            {
                refundCharges.CancellationFeeAmount = Convert.ToDouble(finalFeeAmount);
                refundCharges.CancellationFeeCurrency = finalFeeCurrency;
            }
            // Outside application country IN, the fee is converted and returned at once, with no
            // NONREF replacement, ServiceFee or RAF.
            if (Applicationcountry != "IN")
            {
                CurrencyConverter(countryCode, refundCharges);
                return refundCharges;
            }
            // A NONREF result charges the whole ticket base fare in its own currency. A BaseFare
            // that fails to parse gives 0.
            if (refundCharges.Remark == "NONREF")
            {
                double nonRefBaseFare = 0;
                double.TryParse(TicketDetails.BaseFare, out nonRefBaseFare);
                refundCharges.CancellationFeeAmount = nonRefBaseFare;
                refundCharges.CancellationFeeCurrency = TicketDetails.BaseFareCurrency;
            }
            // Conversion runs after the NONREF replacement, so a base fare held in another
            // currency is converted too.
            CurrencyConverter(countryCode, refundCharges);
            
            DateTime dbCancelDate = new DateTime(2017, 7,1);//2017/7/1 this date is considered bcoz fee structure changed From this date
            // The cut-off date goes through the same string form as the issue date, so both are
            // parsed alike and compared by day.
            string mstCancelDate = dbCancelDate.ToString("ddMMMyy");

            if (returnValue == "D")
            {
                if (Convert.ToDateTime(ticketIssueDate) <= Convert.ToDateTime(mstCancelDate)) // if issue date is less than master date then in old rbd structure
                {
                    // For these two carrier codes, neither service fee nor RAF is charged.
                    if (platingCarrier == "AI" || platingCarrier == "UK")
                    {
                        refundCharges.RAF = 0;
                        refundCharges.ServiceFee = 0;
                    }
                    else if (platingCarrier == "9W")
                    {
                        // For this carrier, a fee above 0 carries a service fee of 6 percent for
                        // ECONOMY or 9 percent for any other non-blank class, and no RAF; 2000
                        // gives 120 or 180. A blank class leaves ServiceFee unassigned. With no
                        // fee, RAF is 106.
                        if (refundCharges.CancellationFeeAmount > 0)
                        {
                            if (cabinClass.ToUpper() == "ECONOMY")
                            {
                                refundCharges.ServiceFee = refundCharges.CancellationFeeAmount * 6 / 100;
                                refundCharges.ServiceFeePercentage = 6;

                            }
                            else if (!string.IsNullOrWhiteSpace(cabinClass))
                            {
                                refundCharges.ServiceFee = refundCharges.CancellationFeeAmount * 9 / 100;
                                refundCharges.ServiceFeePercentage = 9;
                            }
                            refundCharges.RAF = 0;
                        }
                        else
                        {
                            refundCharges.RAF = 106;
                        }
                    }
                }
                else //if issue date is after master date then NEW rbd structure 
                {
                    if (platingCarrier == "UK")
                    {
                        // Raf is read from fareBreak, which at this point holds the last fare
                        // break of the loop, and no service fee is charged.
                        refundCharges.RAF = fareBreak.Raf;
                        refundCharges.ServiceFee = 0;
                    }
                    else if (platingCarrier == "9W")
                    {
                        // With a fee, the service fee is 5 percent for ECONOMY and 12 percent for
                        // other named classes, so 2000 gives 100 or 240. With no fee, RAF is 105
                        // for ECONOMY and 112 otherwise.
                        if (refundCharges.CancellationFeeAmount > 0)
                        {
                            if (cabinClass.ToUpper() == "ECONOMY")
                            {
                                refundCharges.ServiceFee = refundCharges.CancellationFeeAmount * 5 / 100;
                                refundCharges.ServiceFeePercentage = 5;

                            }
                            else if (!string.IsNullOrWhiteSpace(cabinClass))
                            {
                                refundCharges.ServiceFee = refundCharges.CancellationFeeAmount * 12 / 100;
                                refundCharges.ServiceFeePercentage = 12;

                            }
                            refundCharges.RAF = 0;
                        }
                        else
                        {
                            if (cabinClass.ToUpper() == "ECONOMY")
                                refundCharges.RAF = 105;
                            else
                                refundCharges.RAF = 112;

                        }

                    }

                    else if (platingCarrier == "AI")
                    {
                        // This carrier is charged the same percentages even when the fee is 0, and
                        // is never charged an RAF.
                        if (cabinClass == "ECONOMY")
                        {
                            refundCharges.ServiceFee = refundCharges.CancellationFeeAmount * 5 / 100;
                            refundCharges.ServiceFeePercentage = 5;

                        }
                        else if (!string.IsNullOrWhiteSpace(cabinClass))
                        {
                            refundCharges.ServiceFee = refundCharges.CancellationFeeAmount * 12 / 100;
                            refundCharges.ServiceFeePercentage = 12;

                        }
                        refundCharges.RAF = 0;
                    }
                }
            }
            else if (returnValue == "I")
            {
                // International rates come from the database by country code, cabin class, carrier
                // and "I". ServiceChargeRate is a fraction: 0.05 on a fee of 4000 gives 200 and a
                // percentage of 5.
                MIRETOR.Entity.ServiceChargeRAFGSTRate GDSincCal = new MIRETOR.Entity.ServiceChargeRAFGSTRate();
                IDB objDB = clsCommon.GetDBObject();
                GDSincCal = objDB.GetServiceRAFGSTRates(clsCommon.glbCountryCode, cabinClass, platingCarrier, returnValue);
                if (GDSincCal.ServiceChargeRate != 0.00)
                {
                    refundCharges.ServiceFee = refundCharges.CancellationFeeAmount * GDSincCal.ServiceChargeRate;
                    refundCharges.ServiceFeePercentage = GDSincCal.ServiceChargeRate * 100;
                }
                else
                    refundCharges.ServiceFee = 0;

                // GST is added to RAF. For carrier code MU outside ECONOMY it is a fixed 12
                // percent; otherwise it is GstOnRAF, so RAF 100 with GstOnRAF 0.18 gives 118.
                if (cabinClass != "ECONOMY" && platingCarrier == "MU")
                {

                    refundCharges.RAF = GDSincCal.RAF + GDSincCal.RAF * 0.12;
                }
                else
                {
                    refundCharges.RAF = GDSincCal.RAF + (GDSincCal.RAF * GDSincCal.GstOnRAF);
                }

            }
            // Only ServiceFee is rounded; the fee and RAF stay as computed.
            refundCharges.ServiceFee = clsCommon.roundOff(refundCharges.ServiceFee);

            return refundCharges;
            

        }

        /// <summary>
        /// Converts the fee into the local currency when that currency is INR or LKR and the fee is
        /// in another currency. Other local currencies and blank fee currencies are left as they
        /// are.
        /// </summary>
        private void CurrencyConverter(string CountryCurrency, MIRETOR.Entity.RefundCharges refundCharges)
        {
            try
            {
                if (refundCharges.CancellationFeeCurrency.Trim().Length > 0)
                {
                    if ((CountryCurrency == "INR" && refundCharges.CancellationFeeCurrency != "INR")
                        || (CountryCurrency == "LKR" && refundCharges.CancellationFeeCurrency != "LKR"))
                    {
                        // The amount is passed as text along with the target and source
                        // currencies. The result replaces the amount, and the currency becomes the
                        // local one.
                        refundCharges.CancellationFeeAmount = clsFP.ConverteToBaseFareCurrency(refundCharges.CancellationFeeAmount.ToString(), CountryCurrency, refundCharges.CancellationFeeCurrency);
                        refundCharges.CancellationFeeCurrency = CountryCurrency;
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Recomputes hours from a booking-history time to departure for a segment that no longer
        /// appears in the current itinerary. If the segment is still listed, or no history match is
        /// found, diffInHours keeps the value passed in.
        /// </summary>
        private void GetSegCanHourDifference(PNRSegment firstSector, ref double diffInHours)
        {
            string DepartureAirport = firstSector.DepartureAirport;
            string arrivalAirport = firstSector.ArrivalAirport;
            string departuretime = firstSector.DepartureTime;
            string carrier = firstSector.Flight;
            string flightNo = firstSector.FlightNumber;
            string flightDate = firstSector.FlightDate;
            string className = firstSector.SegmentClass;
            List<PNRSegment> AllItineraries = new List<PNRSegment>();
            // A new emulator object is handed to clsFP.GetAllItinerary to list the booking's
            // current segments.
            HostAccess.TerminalEmulationClass objEmulatorClass = new HostAccess.TerminalEmulationClass();
            AllItineraries = clsFP.GetAllItinerary(objEmulatorClass);
            // A segment counts as present when airports, departure time, date and carrier all
            // match. Flight number and class are not compared.
            PNRSegment seg = AllItineraries.Where(x => x.DepartureAirport == DepartureAirport
                                && x.ArrivalAirport == arrivalAirport
                                && x.DepartureTime == departuretime
                                && x.FlightDate == flightDate
                                && x.Flight == carrier
                              ).FirstOrDefault();

            if(seg == null)
            {
                
            // The history line sought starts with "XS", then the carrier, the flight number
            // without leading zeros, the class, day and month, and both airports, all upper case.
            string searchString = "XS " + carrier + " " + flightNo.TrimStart('0') + " " + className + " " + Convert.ToDateTime(flightDate).ToString("ddMMM") + " " + DepartureAirport + arrivalAirport;
            searchString = searchString.ToUpper();
            string GDResult = clsFP.SendCommandAndGetResult("*HIA");
            // Each pair of spaces becomes one before splitting on "@", so four spaces become two
            // and three become two.
            string[] GDResults = GDResult.Replace("  ", " ").Split('@');
            int SeqIndex = Array.FindIndex(GDResults, 1, w => (w.StartsWith(searchString)));
            if (SeqIndex > -1)
            {
                // After the matched line, the first CRDT- line supplies the time. Its last
                // space-separated word goes through GetIndianDateTime and is subtracted from the
                // departure date plus its HHmm time.
                SeqIndex = Array.FindIndex(GDResults, SeqIndex, w => (w.StartsWith("CRDT-")));
                if (SeqIndex > -1)
                {
                    string CrdDetails = GDResults[SeqIndex];
                    GDResults = CrdDetails.Split(' ');
                    CrdDetails = GDResults[GDResults.Length - 1];
                    DateTime BkgCrdDate = GetIndianDateTime(CrdDetails);
                    DateTime depDate = Convert.ToDateTime(flightDate);
                    int hh = Convert.ToInt16(departuretime.Substring(0, 2));
                    int mm = Convert.ToInt16(departuretime.Substring(2, 2));
                    TimeSpan depTime = new TimeSpan(0, hh, mm, 0);
                    depDate = depDate.Add(depTime);
                    diffInHours = (depDate - BkgCrdDate).TotalHours;
                }
            }

            }
        }
        /// <summary>
        /// Reads "HHmm/..." or "HHmmZ/...". The part after the slash goes through
        /// clsFP.GetBookingDate, and the time is added to that date. A Z time is moved 330 minutes
        /// (5 h 30 min) later, and TimeSpan carries the extra minutes into hours, so "1430Z" gives
        /// 20:00 while "0915" gives 09:15.
        /// </summary>
        private DateTime GetIndianDateTime(string cancelledDateTime)
        {
            try
            {
                string[] datetime = cancelledDateTime.Split('/');
                DateTime bookingDate = Convert.ToDateTime(clsFP.GetBookingDate(datetime[1]));
                int hh = Convert.ToInt16(datetime[0].Substring(0, 2));
                int mm = Convert.ToInt16(datetime[0].Substring(2, 2));
                if (datetime[0].EndsWith("Z"))
                {
                    mm = mm + 330;
                }
                TimeSpan depTime = new TimeSpan(0, hh, mm, 0);
                bookingDate = bookingDate.Add(depTime);
                return bookingDate;

            }
            catch
            {
                throw;
            }


        }
    }
}
