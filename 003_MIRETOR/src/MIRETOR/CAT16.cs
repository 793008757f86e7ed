/*
 * Reads fare rule category 16 text for a fare line from the booking system and turns it into
 * change-fee and no-show values on a fareBreak. GetCATData and GetCAT16ChangeFee send an FN*
 * command through clsFP and get back text whose lines are joined by '@'. Both public methods then
 * search that text for fixed phrases. ChangeFee pulls a currency and amount out of a line by
 * splitting at codes from the shared mCurrencyList, and getHours pulls an hour count. Both public
 * methods write to the same fareBreak, and the no-show step can also rewrite the change fee amount
 * and currency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MIRETOR
{
    static class CAT16
    {
        /// <summary>
        /// Currency codes that ChangeFee uses as split separators. The list starts empty, is filled
        /// from clsCommon.GetCurrencyList on the first call of either public method, and is then
        /// reused by later calls.
        /// </summary>
        static string[] mCurrencyList = new string[] { }; 
        
        /// <summary>
        /// Tries three sources in turn and stops at the first that gives a nonzero amount: the
        /// combined changes/cancellations section, then the changes section, then a no-show note.
        /// Before that, it returns early and sets only Remark when either of the two lines after
        /// the first line mentioning CHANGES reads CHANGES NOT PERMITTED.
        /// </summary>
        public static void GetCAT16NoShowFee(int fdlineNo, double basefare,fareBreak fbreak)
        {
            if (mCurrencyList.Length == 0) mCurrencyList = clsCommon.GetCurrencyList();
            string cat16FormatString = string.Empty; string cat16 = string.Empty;
            string searchString = GetCATData(fdlineNo, 16);
            // The untouched reply, with its '@' line breaks, is kept for getHours and for the last
            // fallback, because searchString is rewritten below.
            cat16FormatString = searchString;
             string[] cat16List = searchString.Split(new char[] { '@' });
             // Pairs each line with its index to find the position of the first line containing
             // CHANGES. The two lines after it are checked next.
             var result = cat16List.Select((item, index) => new { index, item })
                 .FirstOrDefault(x => x.item.Contains("CHANGES"));
             int pos = result.index;
             string noChangeIndicator = string.Empty;
            pos=pos+1;
            noChangeIndicator = string.Empty; 
             noChangeIndicator = cat16List.ElementAtOrDefault(pos);
             // Dots are stripped before comparing, so a line such as "CHANGES NOT PERMITTED."
             // still matches.
             noChangeIndicator = noChangeIndicator.Replace(".", "").Trim();
            if (noChangeIndicator.ToString() == "CHANGES NOT PERMITTED")
            {
                fbreak.Remark = "CHANGES NOT PERMITTED";
                return;
            }
            pos = pos + 1;
            noChangeIndicator = cat16List.ElementAtOrDefault(pos);
            noChangeIndicator = noChangeIndicator.Replace(".", "").Trim();
            if (noChangeIndicator.ToString() == "CHANGES NOT PERMITTED")
               {
                fbreak.Remark = "CHANGES NOT PERMITTED";
                return;
               }
                // Headings followed by a long run of spaces become markers. The combined heading
                // is replaced first because the plain CANCELLATIONS pattern also matches its tail.
                // All three replacements run before the whitespace collapse below, which removes
                // the spaces that set a heading apart from the same word in running text.
                searchString = searchString.Replace("CHANGES/CANCELLATIONS                                 ", "#***CHANGES/CANCELLATIONS***#");
                searchString = searchString.Replace("CHANGES                                 ", "#***CHANGES***#");
                searchString = searchString.Replace("CANCELLATIONS                                 ", "#***CANCELLATIONS***#");
                searchString = Regex.Replace(searchString, @"\s+", " ");
                int findText;int removeText;findText = 0;removeText = 0;
                // When the combined section exists, everything before it is dropped, and the hours
                // and amount come from that section.
                findText = searchString.IndexOf("#***CHANGES/CANCELLATIONS***#");
                if(findText > -1)
                {searchString = searchString.Substring(findText);
                    // Through cat16, getHours also returns the text after the last HOUR in the
                    // reply, or an empty string when no hour count is found. The second call
                    // replaces that text, and it decides whether the whole base fare is forfeited.
                    fbreak.NoShowHours = getHours("HOUR", "CHANGES / CANCELLATION FEE IF CANCELLED LESS THAN", cat16FormatString, ref cat16);
                        if (fbreak.NoShowHours == 0) fbreak.NoShowHours = getHours("HOUR", "CHANGE/CANCEL BOOKING ATLEAST", cat16FormatString, ref cat16);
                        if (cat16.Contains("BEFORE DEPARTURE - 100 PERCENT OF BASIC FARE WILL BE FORFEITED")){
                            fbreak.NoShowAmount = basefare;}
                        else
                        {
                            fbreak.NoShowAmount = ReadNoShow(searchString);
                        }
                }
                // Second source: the CHANGES section, cut off before the next CANCELLATIONS or
                // combined marker so that fees from those sections are not read.
                if (fbreak.NoShowAmount == 0)
                {
                    findText = searchString.IndexOf("#***CHANGES***#");
                    if (findText > -1)
                    {
                        searchString = searchString.Substring(findText);
                        removeText = searchString.IndexOf("#***CANCELLATIONS***#");
                        if (removeText == -1) removeText = searchString.IndexOf("#***CHANGES/CANCELLATIONS***#");
                        if (removeText > -1) searchString = searchString.Substring(0, removeText);
                        fbreak.NoShowHours = getHours("HOUR", "CHANGES / CANCELLATION FEE IF CANCELLED LESS THAN", cat16FormatString, ref cat16);
                        if (fbreak.NoShowHours == 0) fbreak.NoShowHours = getHours("HOUR", "NO SHOW IS WHEN A PAX FAILS TO CHANGE BOOKING ATLEAST", cat16FormatString, ref cat16);
                            if (cat16.Contains("BEFORE DEPARTURE - 100 PERCENT OF BASIC FARE WILL BE FORFEITED"))
                               {
                                    fbreak.NoShowAmount = basefare;
                               }
                                else fbreak.NoShowAmount = ReadNoShow(searchString);                                            
                        }
                }
                if (fbreak.NoShowAmount == 0)
                {
                    // Last source: the raw reply with whitespace collapsed and '@' removed, read
                    // from 30 characters before the last "NOTE - NO SHOW IS WHEN A PAX".
                    searchString = Regex.Replace(cat16FormatString, @"\s+", " ").Replace("@", "");
                    int searchIndex = searchString.LastIndexOf("NOTE - NO SHOW IS WHEN A PAX");
                    if (searchIndex > -1)
                    {
                        fbreak.NoShowAmount = ReadNoShow(searchString.Substring(searchIndex - 30));
                    }
                }

                // The rule code is chosen from whatever text searchString holds after the step
                // that found the amount. HFEE means only the higher of the no-show and change or
                // reissue fee is charged, BOTH means both apply, and NSHOW is the default.
                if(fbreak.NoShowAmount > 0)
                {
                    string nsRule = searchString.Replace("@", "").Replace("  ", " ");
                    if(nsRule.Contains("IN CASE OF NO-SHOW ONLY ONE FEE IS TO BE CHARGED I.E. EITHER THE NO-SHOW FEE OR THE REISSUE/REVALIDATION FEE WHICHEVER IS HIGHER AND NOT BOTH")
                        || nsRule.Contains("IN CASE OF NO-SHOW ONLY ONE FEE IS TO BE COLLECTED I.E. EITHER THE NO SHOW FEE OR CHANGE FEE /CANCELLATION FEE WHICHEVER IS HIGHER"))
                    {
                        fbreak.NoShowRule = "HFEE";                        
                    }
                    else if (nsRule.Contains("WHEN NOSHOW TICKET IS PRESENTED FOR REBOOKING BOTH NOSHOW AND REBOOKING/REISSUE CHARGES APPLY"))
                    {
                        fbreak.NoShowRule = "BOTH";
                    }
                    else fbreak.NoShowRule = "NSHOW";
                }

                string currencyType = clsCommon.glbCurrency;
                // The no-show amount and the change fee are converted to the global currency, which
                // ChangeFeeCurrency then names, so this should run after GetCAT16ChangeFee has set
                // that currency.
                if (fbreak.ChangeFeeCurrency != currencyType && fbreak.NoShowAmount>0)
                {
                    fbreak.NoShowAmount = clsFP.ConverteToBaseFareCurrency(fbreak.NoShowAmount.ToString(),currencyType, fbreak.ChangeFeeCurrency);
                    if (fbreak.ChangeFeeAmount > 0) fbreak.ChangeFeeAmount = clsFP.ConverteToBaseFareCurrency(fbreak.ChangeFeeAmount.ToString(), currencyType, fbreak.ChangeFeeCurrency);
                    // Once the currency is the global one, the condition above fails on a repeated
                    // call, so amounts are not converted twice.
                    fbreak.ChangeFeeCurrency = currencyType;
                }
            }
        /// <summary>
        /// Starts at the first line mentioning FOR NO-SHOW. Returns the amount from the first line
        /// from there on that also contains CHARGE and yields a fee through ChangeFee; the currency
        /// is dropped. Returns 0 when no such line exists.
        /// </summary>
        static double ReadNoShow(string gdResult)
        {
            string cat16 = string.Empty;
            string[] cat16List = gdResult.Split(new char[] { '@' });
            int pos = Array.FindIndex(cat16List, row => row.Contains("FOR NO-SHOW"));

            if (pos > -1)
            {
                for (int rCount = pos; rCount < cat16List.Length; rCount++)
                {
                    cat16 = cat16List[rCount];
                    if (cat16.Contains("FOR NO-SHOW") && cat16.Contains("CHARGE"))
                    {
                        KeyValuePair<string, string> feeCurrency = ChangeFee(cat16);
                        if (feeCurrency.Value.Length > 0) return (Convert.ToDouble(feeCurrency.Value));
                    }
                }
            }
            return 0;
        }

        static string ReadRule(string gdResult)
        {
            return "";
        }

        static string GetCATData(int fdlineNo, int catNo)
        {
            string command = string.Empty; 
            string gdResult = string.Empty;
            command = "FN*" + fdlineNo+ "/"+catNo;
            gdResult = clsFP.SendCommandAndGetResult(command);
            return gdResult;
        }
        
        /// <summary>
        /// Returns the hour count that precedes the no-show wording, splitting on HOURS; see
        /// getHours.
        /// </summary>
        static int getNoShowHours(string gdResult, ref string noShowNextText)
        {   int frtHours;
            frtHours = getHours("HOURS", "WHEN A PASSENGER FAILS TO CHANGE/CANCEL HIS OR HER TICKETED RESERVATION", gdResult, ref noShowNextText);
            return frtHours;
        }
        /// <summary>
        /// Collapses the text to one line, splits it at noShowBreak and takes the first piece
        /// containing searchText; the last word of that piece is the count. For example, "LESS THAN
        /// 24 HOURS BEFORE" split on HOUR gives a piece ending in 24, so 24 is returned.
        /// noShowNextText receives the last piece.
        /// </summary>
        static int getHours(string noShowBreak, string searchText, string cancellationText, ref string noShowNextText)
        {
            string strCancelationPolicy = System.Text.RegularExpressions.Regex.Replace(cancellationText.Replace("\n", "").Replace("@", ""), @"\s+", " ");
            int nHours = 0;
            string[] cnlTemp = strCancelationPolicy.Split(new string[] { noShowBreak }, StringSplitOptions.None);
            noShowNextText = cnlTemp[cnlTemp.Length - 1];
            int i = Array.FindIndex(cnlTemp, 0, w => w.Contains(searchText));
            if (i > -1)
            {
                cnlTemp = cnlTemp[i].TrimEnd().Split(' ');
                // TryParse leaves nHours at 0 when the last word is not a whole number, and
                // control then falls through to the word lookup.
                int.TryParse(cnlTemp[cnlTemp.Length - 1], out nHours);
                if (nHours > 0) { return nHours; }
            }

            // Holds spelled-out counts up to nineteen, with index 0 filled so that a word's index
            // equals its value; twelve gives 12. If searchText was found, the last word of that
            // piece is looked up; otherwise the whole last piece is. No match returns 0 and clears
            // noShowNextText.
            string[] arrHours = new string[] { "x","one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
            nHours = Array.IndexOf(arrHours, cnlTemp[cnlTemp.Length - 1].ToLower());
            if (nHours == -1) { noShowNextText = ""; return 0; }
            else return nHours;
        }

        /// <summary>
        /// Resets the change fee, fetches and logs the category 16 reply, and scans it line by line
        /// once a change section heading appears. The first fee block found sets DepartureType,
        /// ChangeFeeCurrency, ChangeFeeAmount and ChangeFeeMethod, and scanning stops there.
        /// Exemption phrases set a zero fee in the global currency, while other early returns keep
        /// the reset values.
        /// </summary>
        public static void GetCAT16ChangeFee(int fdlineNo, fareBreak fbreak, string searchDepartureType, bool IsExchange, string paxType)
        {
            try
            {
                string command = string.Empty; string gdResult = string.Empty; string currentLine = string.Empty; bool startcheck = false; string next_line = string.Empty;
                string next_line2 = string.Empty;
                if (mCurrencyList.Length == 0) mCurrencyList = clsCommon.GetCurrencyList();
                // XXX with an amount of 0 stays in place when the category is missing or no fee
                // block is reached.
                fbreak.ChangeFeeCurrency = "XXX"; fbreak.ChangeFeeAmount = 0;
                command = "FN*" + fdlineNo + "/16";
                gdResult = clsFP.SendCommandAndGetResult(command);
                clsCommon.ErrLog(gdResult.Replace("@",Environment.NewLine));
                // Departure wording variants are reduced to BEFORE DEPARTURE and AFTER DEPARTURE
                // so that searchDepartureType matches them.
                gdResult = gdResult.Replace("PRIOR TO DATE OF DEPARTURE", "BEFORE DEPARTURE");
                gdResult = gdResult.Replace("AFTER DATE OF DEPARTURE ", "AFTER DEPARTURE");
                gdResult = gdResult.Replace("BEFORE FIRST FLIGHT DEPARTURE", "BEFORE DEPARTURE");
                gdResult = gdResult.Replace("AFTER FIRST FLIGHT DEPARTURE", "AFTER DEPARTURE");
                KeyValuePair<string, string> feeCurrency;

                // Lines are split before '@' is removed. parsedSource drives the line scan, while
                // the flattened gdResult serves only whole-text phrase checks.
                string[] parsedSource = gdResult.Split(new string[] { "@" }, System.StringSplitOptions.None);
                if (gdResult.Contains("CATEGORY NOT FOUND")) return;
                gdResult = gdResult.Replace("@", " ");
                RegexOptions options = RegexOptions.None;
                Regex regex = new Regex("[ ]{2,}", options);
                gdResult = regex.Replace(gdResult, " ");
                // Rejoins a word broken across the reply so that the infant exemption phrases can
                // match.
                gdResult = gdResult.Replace("APPL ICABLE", "APPLICABLE");
                // Infant tickets that match an exemption phrase get a zero fee in the global
                // currency with method HFCFC.
                if (paxType == "Infant") // INF Logic
                {
                    if ((gdResult.Contains("NO PENALTY FOR INFANT WITHOUT A SEAT") || gdResult.Contains("NO RE-VALIDATION OR CANCELLATION FEE WOULD BE APPLICABLE ON INFANT TICKETS") || 
                        gdResult.Contains("NO RE-VALIDATION OR CANCELLATION FEE WOULD BE APPLICABLE ON INFANT WITHOUT SEAT TICKETS")) || gdResult.Contains ("INFANT NOT OCCUPYING A SEAT IS EXEMPTED"))
                    {
                        fbreak.ChangeFeeCurrency = clsCommon.glbCurrency;
                        fbreak.ChangeFeeAmount = 0; fbreak.ChangeFeeMethod = "HFCFC";
                        return;
                    }
                }

                // When a reissue charge line is found past the second line, scanning starts one
                // line above it with the section already treated as open. REIndex then goes back
                // to 0, so each block below looks for its own end.
                int REIndex = Array.FindIndex(parsedSource, 1, w => w.Contains("CHARGE") && w.Contains("FOR REISSUE/REVALIDATION"));
                int StartWith = 0;
                if (REIndex > 1)
                {
                    StartWith = REIndex - 1; startcheck = true;
                }
                REIndex = 0;
                for (int rCount = StartWith; rCount < parsedSource.Length - 1; rCount++)
                {
                    // Padding to 64 characters lets a line holding only the CHANGES heading match
                    // CHANGES followed by four spaces.
                    currentLine = parsedSource[rCount].PadRight(64);                    
                    // Any of these headings opens the section. startcheck is not cleared
                    // afterwards, so later lines stay in scope.
                    if (currentLine.Contains("CHANGES    ") || currentLine.Contains("CHANGE RESERVATION") || currentLine.Contains("CHANGES - ANY TIME") || currentLine.Contains("Rebooking Voluntary") || currentLine.Contains("CHANGES/CANCELLATIONS"))
                    {
                        startcheck = true;
                    }
                    // This waiver is honoured even before a section heading is seen.
                    if (currentLine.Contains("WAIVER OF DATE CHANGE/FLIGHT CHANGE PENALTY ON")){
                        fbreak.ChangeFeeCurrency = clsCommon.glbCurrency;
                        fbreak.ChangeFeeAmount = 0; fbreak.ChangeFeeMethod = "HFCFC";
                        return;}
                    // For a free first change, a non-exchange keeps the reset values, while an
                    // exchange joins the next two lines and reads a fee from them. Scanning goes
                    // on, so a later fee block can overwrite these values.
                    if ((currentLine.Contains("FIRST DATE CHANGE PERMITTED FREE OF CHARGE") || currentLine.Contains("1ST CHANGE PERMITTED WITH NO CHARGE")) && startcheck)
                    {
                        if (!IsExchange) return;
                        currentLine = currentLine + " " + parsedSource[rCount + 1].Trim();
                        currentLine = currentLine + " " + parsedSource[rCount + 2].Trim();
                        feeCurrency = ChangeFee(currentLine);
                        fbreak.ChangeFeeCurrency = feeCurrency.Key;
                        if (feeCurrency.Value.Length > 0) fbreak.ChangeFeeAmount = Convert.ToDouble(feeCurrency.Value);
                        } // Block for 1st chg free of charge
                    else if ((currentLine.Contains(" CHARGE ") || currentLine.Contains(searchDepartureType) || currentLine.Contains("ANYTIME") || currentLine.Contains("ANY TIME  ") || currentLine.Contains("BEFORE/AFTER DEPARTURE")) && startcheck)
                    {
                        int nextLine = 0;
                        if (searchDepartureType == "BEFORE DEPARTURE")
                        {
                            REIndex = Array.FindIndex(parsedSource, rCount, w => w.Contains("AFTER DEPARTURE")) + 1;
                        }
                        if (REIndex == 0 || currentLine.Contains("BEFORE/AFTER DEPARTURE"))
                        {
                            REIndex = Array.FindIndex(parsedSource, rCount, w => w.Contains("  CANCELLATIONS       ")) + 1;
                        }
                        if (REIndex == 0) { REIndex = parsedSource.Length - 1; }
                        currentLine = "";
                        for (nextLine = rCount; nextLine < REIndex; nextLine++)
                        {
                            currentLine = currentLine + " " + parsedSource[nextLine].Trim();
                        }
                        rCount = nextLine;
                        // Reissue permitted without a charge, or a free first change on a
                        // non-exchange, leaves the reset values.
                        if (currentLine.Contains("CHANGES PERMITTED FOR REISSUE") && !(currentLine.Contains("CHARGE"))) { return; }
                        if((currentLine.Contains("FIRST CHANGE FREE OF CHARGE") || currentLine.Contains("FIRST DATE CHANGE PERMITTED FREE OF CHARGE")) && !IsExchange) { return; }
                        fbreak.DepartureType = searchDepartureType;

                        // Free-change wording gives a zero fee in the global currency instead of
                        // reading an amount.
                        if (currentLine.Contains("CHANGES ARE PERMITTED WITHOUT PENALTY"))
                        {
                            fbreak.ChangeFeeCurrency = clsCommon.glbCurrency;
                            fbreak.ChangeFeeAmount = 0;
                        }
                        else if (currentLine.Contains("CHANGE OF DATE/SECTOR FREE TILL D-2 HRS"))
                        {
                            fbreak.ChangeFeeCurrency = clsCommon.glbCurrency;
                            fbreak.ChangeFeeAmount = 0;
                        }
                        else
                        {
                            feeCurrency = ChangeFee(currentLine);
                            fbreak.ChangeFeeCurrency = feeCurrency.Key;
                            if (feeCurrency.Value.Length > 0) fbreak.ChangeFeeAmount = Convert.ToDouble(feeCurrency.Value);
                        }

                        // These phrases zero the fee even after an amount was read above.
                        if (currentLine.Contains("NO CHANGE FEE") || currentLine.Contains("DATE CHANGE/ FLIGHT CHANGE FOC") || currentLine.Contains("WAIVER OF DATE CHANGE/FLIGHT CHANGE PENALTY ON"))
                        {
                            fbreak.ChangeFeeCurrency = clsCommon.glbCurrency;
                            fbreak.ChangeFeeAmount = 0;
                        }

                        // The first matching phrase sets the method, and HFCFC is the default. CNP
                        // applies only when no currency was read and changes are not permitted.
                        if (currentLine.Contains("HIGHEST FEE OF ALL FARE COMPONENTS") || currentLine.Contains("STRICTER FARE CONDITIONS WILL APPLY"))
                        { fbreak.ChangeFeeMethod = "HFAFC"; }
                        else if (currentLine.Contains("HIGHEST PENALTY OF ALL CHANGED FARE COMPONENTS") || currentLine.Contains("HIGHEST CHANGE FEE FOR ONLY CHANGED FARE COMPONENTS"))
                        { fbreak.ChangeFeeMethod = "HFCFC"; }
                        else if (currentLine.Contains("INCASE OF COMBINATIONS BETWEEN MULTIPLE FARES THE MOST RESTRICTIVE CONDITIONS WILL BE APPLICABLE"))
                        { fbreak.ChangeFeeMethod = "MRF"; }
                        else if (currentLine.Contains("PER SECTOR") || currentLine.Contains("PER COUPON") || currentLine.Contains("PER CHANGE"))
                        { fbreak.ChangeFeeMethod = "SCFC"; }
                        else if ((fbreak == null || fbreak.ChangeFeeCurrency == "") && currentLine.Contains("CHANGES NOT PERMITTED") && !currentLine.Contains("NAME CHANGE NOT PERMITTED"))
                        { fbreak.ChangeFeeMethod = "CNP"; }
                        else fbreak.ChangeFeeMethod = "HFCFC";                       
                        break;
                    } // if startcheck closing
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace and rethrown unchanged to the
                // caller.
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace +
      " InnerException " + ex.InnerException);
                throw;
            }
        }

        /// <summary>
        /// Splits the text at currency codes and skips one character past the text before the first
        /// one. If the next token is exactly three characters, the following token, stripped of
        /// slashes, dashes and trailing dots, is the value, and the three-character token becomes
        /// the currency when that value is numeric; tokens USD and 50.00. give USD and 50.00.
        /// Otherwise a token like USD50 splits into USD and 50. Without a split, both parts come
        /// back empty.
        /// </summary>
        private static KeyValuePair<string, string> ChangeFee(string currentLine)
        {
            string feeCurrency = string.Empty, feeValue = string.Empty, feeText = string.Empty;
            currentLine = currentLine.Replace("PENALTY", "");
            string[] parsedChangeLine = currentLine.Split(mCurrencyList, System.StringSplitOptions.None);
            if (parsedChangeLine.Length > 1)
            {
                string chgFee = currentLine.Substring(parsedChangeLine[0].Length + 1).TrimStart();
                string[] chgFeeList = chgFee.Split(new char[] { ' ' });
                if (chgFeeList[0].Length == 3)
                {
                    feeText = chgFeeList[1].Replace("/", "").Replace("-", "").TrimEnd(new char[] { '.' });
                    if (isNumeric(feeText))
                    {
                        feeCurrency = chgFeeList[0];
                    }
                }
                else if (isNumeric(chgFeeList[0].Substring(3)))
                {
                    feeCurrency = chgFeeList[0].Substring(0, 3);
                    feeText = chgFeeList[0].Substring(3);
                }
            }
            return new KeyValuePair<string, string>(feeCurrency, feeText);
        }

        /// <summary>
        /// double.TryParse uses the current culture, so numbers written in that culture's format
        /// are accepted.
        /// </summary>
        private static bool isNumeric(string value)
        {
            double result;
            return double.TryParse(value, out result);
        }
    }
}
