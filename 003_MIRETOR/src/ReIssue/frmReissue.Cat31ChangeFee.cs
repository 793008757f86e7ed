/*
 * Reads host fare-display text, split into lines on '@', to find a fare's line number and then
 * read that fare's category 31 change-fee rules. GetFDLinenumber scans the numbered fare lines of
 * a display and returns the line whose fare matches a given amount, or 0 when none does.
 * GetCAT31ChangeFee sends an FN*n/31 request for such a line number and walks the returned rule
 * text block by block. It writes the change-fee method, currency, amount, departure type and
 * reprice method onto the supplied fareBreak. Both methods log any exception through
 * clsCommon.ErrLog and rethrow it, and a fee that cannot be read is reported through
 * mFareFiled.information.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Text.RegularExpressions;
using MIRETOR;

namespace ReIssue
{
    public partial class frmReissue : Form
    {




        private int GetFDLinenumber(string gdResult, string fareType, ref int totalFareBasis, string fare, string SearchMileageRouting = "", string TCCode = "")
        {
            int intLineNumber = 0;
            try
            {
                List<FareDsplFB> listFareDsplFB = new List<FareDsplFB>();
                FareDsplFB f = new FareDsplFB();
                String tempTxt = String.Empty;
                String tcValue = String.Empty;
                String tempTCTxt = String.Empty;
                String mrRes = String.Empty;
                // Host error displays end the search early, and totalFareBasis is left unchanged
                // in this case.
                if (gdResult.Contains("NO FARES FOUND FOR INPUT REQUEST") || gdResult.Contains("ENTRY NOT A VALID REQUEST"))
                {
                    return 0;
                }
                string[] arrFDResult = gdResult.Split('@');
                int firstValueIndex = Array.FindIndex(arrFDResult, w => w.Contains("CX    FARE   FARE")) + 1;
                if (TCCode == "")
                {
                    // The last split element is never scanned.
                    for (int y = firstValueIndex; y < arrFDResult.Length - 1; y++)
                    {
                        // Padding to 64 characters keeps the fixed-column substrings below (up to
                        // column 58) in range on short lines.
                        tempTxt = arrFDResult[y].PadRight(64);
                        if (isNumeric(tempTxt.Substring(1, 2).Trim()))
                        {
                            f.lineNumber = tempTxt.Substring(1, 2).Trim();
                            // Columns 8–16 hold the fare; an R marker is removed and only the
                            // first space-separated token is kept.
                            string[] temp = tempTxt.Substring(8, 9).Trim().Replace("R", "").Split(' ');
                            f.Fare = temp[0];
                            f.MileageRoutingType = tempTxt.Substring(56, 3).Trim();
                            listFareDsplFB.Add(f);
                        }
                    }
                }
                else
                {
                    // The loop stops one line short so that the TC line at y + 1 always exists.
                    for (int y = firstValueIndex; y < arrFDResult.Length - 1; y++)
                    {
                        tempTxt = arrFDResult[y].PadRight(64);
                        tempTCTxt = arrFDResult[y + 1].PadRight(64);
                        // A row is kept only when the next line's text after its first ':' equals
                        // TCCode; with no ':' IndexOf gives -1, so the whole trimmed line is
                        // compared.
                        if (isNumeric(tempTxt.Substring(1, 2).Trim()) && tempTCTxt.Substring(tempTCTxt.IndexOf(':') + 1, tempTCTxt.Length - (tempTCTxt.IndexOf(':') + 1)).Trim() == TCCode)
                        {
                            f.lineNumber = tempTxt.Substring(1, 2).Trim();
                            string[] temp = tempTxt.Substring(8, 9).Trim().Replace("R", "").Split(' ');
                            f.Fare = temp[0];
                            f.MileageRoutingType = tempTxt.Substring(56, 3).Trim();
                            listFareDsplFB.Add(f);
                        }
                    }
                }
                totalFareBasis = listFareDsplFB.Count();

                double fareRound = 0;
                // A fare that does not parse leaves fareRound at 0, so the derived candidates are
                // built from 0.
                double.TryParse(fare, out fareRound);
                // Candidates are compared as strings, so they depend on double-to-string
                // formatting. For fare "250" the set is "250", "250.01", "249.99", "500", "499.99"
                // and "500.01". The first list entry matching any of them wins.
                string roundFareA = Convert.ToString(Convert.ToDouble(fareRound) + 0.01);
                string roundFareS = Convert.ToString(Convert.ToDouble(fareRound) - 0.01);
                string doubleFare = Convert.ToString(Convert.ToDouble(fareRound) * 2);
                string doubleRoundFareA = Convert.ToString(Convert.ToDouble(doubleFare) - 0.01);
                string doubleRoundFareS = Convert.ToString(Convert.ToDouble(doubleFare) + 0.01);
                f = listFareDsplFB.Find(s => s.Fare == fare || s.Fare == roundFareA || s.Fare == roundFareS || s.Fare == doubleFare || s.Fare == doubleRoundFareA || s.Fare == doubleRoundFareS);
                // Find returns a default value when nothing matches, so a non-null Fare is the
                // sign of a hit.
                if (f.Fare != null)
                {
                    return Convert.ToInt16(f.lineNumber);
                }
                f = listFareDsplFB.Find(s => s.Fare.Replace("R", "") == doubleFare);
                if (f.Fare != null)
                {
                    return Convert.ToInt16(f.lineNumber);
                }

                // When a mileage/routing search string is given, only rows typed M or MR are
                // tried. Each row's line number is passed to clsFP.GetMileageRouting, and the
                // first row whose result equals fare is returned.
                if (SearchMileageRouting != "")
                {
                    listFareDsplFB = listFareDsplFB.Where(x => x.MileageRoutingType == "M" || x.MileageRoutingType == "MR").ToList();
                    for (int i = 0; i < listFareDsplFB.Count; i++)
                    {
                        f = listFareDsplFB[i];

                        mrRes = clsFP.GetMileageRouting(f.lineNumber, SearchMileageRouting);
                        if (mrRes == fare)
                        {
                            return Convert.ToInt16(f.lineNumber);
                        }
                    }
                }
                if ((fareType == "IT" || fareType == "BT") && totalFareBasis == 1)
                {
                    return 1;
                }
                return intLineNumber;
            }
            catch (Exception ex)
            {

                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                throw;
            }
        }



        /// <summary>
        /// Reads category 31 for display line fdlineNo and fills fbreak. ChangeFeeCurrency and
        /// ChangeFeeAmount are reset first, so a fare with no readable fee ends with an empty
        /// currency and a zero amount. Any return inside the try skips the zero-amount check at the
        /// end, so NCHRG results and early exits do not set the problem message.
        /// </summary>
        private void GetCAT31ChangeFee(int fdlineNo, fareBreak fbreak, string searchDepartureType, bool IsExchange, double diffInDays, string paxType)
        {
            try
            {
                String command = string.Empty;
                String res = string.Empty;
                String tempTxt = string.Empty;
                string[] FBInfo;
                Boolean BeginCat31Info = false;
                string ChangeFee = string.Empty;
                string ChangeFeeDetails = string.Empty;
                Boolean IsValidSearch = true;
                // The cast truncates: 6.5 days gives 156 hours, and 7.1 days gives 170.
                int searchDiffInHours = (int)(diffInDays * 24);
                fbreak.ChangeFeeCurrency = "";
                fbreak.ChangeFeeAmount = 0;
                int count31Categories = 0;
                command = "FN*" + fdlineNo + "/31";
                Boolean IsValidAirline = false;
                Boolean IsValidAirlinePrivate = false;
                res = clsFP.SendCommandAndGetResult(command);
                clsCommon.ErrLog(res.Replace("@", Environment.NewLine));
                count31Categories = Regex.Matches(res, "IN THE EVENT OF CHANGES TO TICKETED FLIGHTS").Count;
                // These checks scan the whole response for fare-family statements, and the else-if
                // chain sets at most one of the two flags. For WY, AI and QR the full family set
                // is tested before the smaller subset. The private flag is therefore set only when
                // that carrier's full set is absent.
                if (res.Contains("AI F- FARE FAMILY IS USED") && res.Contains("AI A- FARE FAMILY IS USED") && res.Contains("AI J- FARE FAMILY IS USED") && res.Contains("AI C- FARE FAMILY IS USED") && res.Contains("AI D- FARE FAMILY IS USED") && res.Contains(" AI I- FARE FAMILY IS USED") && res.Contains("AI Z- FARE FAMILY IS USED"))
                {
                    IsValidAirline = true;
                }
                else if (res.Contains("WY F- FARE FAMILY IS USED") && res.Contains("WY P- FARE FAMILY IS USED") && res.Contains("WY J- FARE FAMILY IS USED") && res.Contains("WY C- FARE FAMILY IS USED") && res.Contains("WY D- FARE FAMILY IS USED"))
                {
                    IsValidAirline = true;
                }
                else if (res.Contains("WY F- FARE FAMILY IS USED") && res.Contains("WY P- FARE FAMILY IS USED"))
                {
                    IsValidAirlinePrivate = true;
                }
                else if (res.Contains("AI F- FARE FAMILY IS USED") && res.Contains("AI A- FARE FAMILY IS USED"))
                {
                    IsValidAirlinePrivate = true;
                }
                else if (res.Contains("UL I- FARE FAMILY IS USED") && res.Contains("UL D- FARE FAMILY IS USED") && res.Contains("UL C- FARE FAMILY IS USED") && res.Contains("UL J- FARE FAMILY IS USED"))
                {
                    IsValidAirline = true;
                }
                else if (res.Contains("AC J- FARE FAMILY IS USED") && res.Contains("AC C- FARE FAMILY IS USED") && res.Contains("AC D- FARE FAMILY IS USED") && res.Contains("AC Z- FARE FAMILY IS USED") && res.Contains("AC P- FARE FAMILY IS USED") && res.Contains("AC O- FARE FAMILY IS USED") && res.Contains("AC E- FARE FAMILY IS USED") && res.Contains("AC N- FARE FAMILY IS USED") && res.Contains("AC J- FARE FAMILY IS USED") && res.Contains("AC C- FARE FAMILY IS USED") && res.Contains("AC D- FARE FAMILY IS USED") && res.Contains("AC Z- FARE FAMILY IS USED") && res.Contains("AC P- FARE FAMILY IS USED") && res.Contains("AC O- FARE FAMILY IS USED") && res.Contains("AC E- FARE FAMILY IS USED") && res.Contains("AC N- FARE FAMILY IS USED"))
                {
                    IsValidAirline = true;
                }
                else if (res.Contains("QR R- FARE FAMILY IS USED") && res.Contains("QR I- FARE FAMILY IS USED") && res.Contains("QR D- FARE FAMILY IS USED") && res.Contains("QR C- FARE FAMILY IS USED") && res.Contains("QR J- FARE FAMILY IS USED") && res.Contains("QR A- FARE FAMILY IS USED") && res.Contains("QR P- FARE FAMILY IS USED") && res.Contains("QR F- FARE FAMILY IS USED"))
                {
                    IsValidAirline = true;
                }
                else if (res.Contains("QR A- FARE FAMILY IS USED") && res.Contains("QR P- FARE FAMILY IS USED") && res.Contains("QR F- FARE FAMILY IS USED"))
                {
                    IsValidAirlinePrivate = true;
                }
                string[] arrFDResult = res.Split('@');
                // A short display carrying this note is flagged, but parsing still continues.
                if (res.Contains("NOTE - RULE G031 IN 060 APPLIES") && arrFDResult.Length < 10)
                {
                    mFareFiled.information = "Problem while reading change fee";
                }
                // Returning here skips the loop and the final zero check, so this message is the
                // only outcome.
                if (res.Contains("CATEGORY NOT FOUND"))
                {
                    mFareFiled.information = "Problem while reading change fee";
                    return;
                }

                // Each line is examined alone until the departure-type test matches. From there a
                // whole block of lines is joined and judged at once.
                for (int y = 0; y < arrFDResult.Length - 1; y++)
                {
                    tempTxt = arrFDResult[y].PadRight(64);
                    // Blocks are considered only after this heading has appeared. This also
                    // guarantees y is at least 1 when arrFDResult[y - 1] is read below.
                    if (tempTxt.Contains("IN THE EVENT OF CHANGES TO TICKETED FLIGHTS"))
                    {
                        BeginCat31Info = true;
                        continue;
                    }
                    else if ((tempTxt.Contains("FOR INFANT WITHOUT A SEAT") && paxType != "INF") || (tempTxt.Contains("FOR INFANT A SEAT") && paxType != "INS") || tempTxt.Contains("DEATH"))
                    {
                        int commonStatementIndex = Array.FindIndex(arrFDResult, y, w => w.Contains(" ENDORSEMENT BOX- ")) + 1;
                        if (commonStatementIndex > 0)
                        {
                            y = commonStatementIndex;
                        }
                        continue;
                    }
                    else if ((tempTxt.Contains(searchDepartureType) || tempTxt.Contains("ANYTIME")) && BeginCat31Info)
                    {
                        string tempText;
                        // The line above the match is kept because it can carry the infant or
                        // DEATH qualifier for this block.
                        tempText = arrFDResult[y - 1].Trim();
                        // A block ends at the line after " ENDORSEMENT BOX- ", or else at the line
                        // after "OR -", or else at the end of the display.
                        int endIndex = Array.FindIndex(arrFDResult, y, w => w.Contains(" ENDORSEMENT BOX- ")) + 1;
                        int j = 0;
                        if (endIndex == 0)
                        {
                            endIndex = Array.FindIndex(arrFDResult, y, w => w.Contains("OR -")) + 1;
                        }
                        if (endIndex == 0)
                        {
                            endIndex = arrFDResult.Length;
                        }
                        tempTxt = "";
                        for (j = y; j < endIndex; j++)
                        {
                            // Lines are trimmed and joined with one leading space each, so tempTxt
                            // always starts with a space.
                            tempTxt = tempTxt + " " + arrFDResult[j].Trim();
                        }
                        // The loop increment then moves past endIndex, so the line at endIndex is
                        // not examined.
                        y = j;
                        tempText = tempText + tempTxt;
                        // This test uses the block plus the preceding line, while the tests after
                        // it look only at the block.
                        if ((tempText.Contains("FOR INFANT WITHOUT A SEAT") && paxType != "INF") || (tempText.Contains("FOR INFANT A SEAT") && paxType != "INS") || tempText.Contains("DEATH"))
                        {
                            continue;
                        }
                        else if (IsValidAirline && ((tempTxt.Contains("AI F- FARE FAMILY IS USED") || tempTxt.Contains("AI A- FARE FAMILY IS USED") || tempTxt.Contains("AI J- FARE FAMILY IS USED") || tempTxt.Contains("AI C- FARE FAMILY IS USED") || tempTxt.Contains("AI D- FARE FAMILY IS USED") || tempTxt.Contains(" AI I- FARE FAMILY IS USED")) || tempTxt.Contains("AI Z- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (fbreak.ClassDescription == "ECONOMY" && ((tempTxt.Contains("AI F- FARE FAMILY IS USED") || tempTxt.Contains("AI A- FARE FAMILY IS USED") || tempTxt.Contains("AI J- FARE FAMILY IS USED") || tempTxt.Contains("AI C- FARE FAMILY IS USED") || tempTxt.Contains("AI D- FARE FAMILY IS USED") || tempTxt.Contains(" AI I- FARE FAMILY IS USED")) || tempTxt.Contains("AI Z- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (IsValidAirlinePrivate && (tempTxt.Contains("AI F- FARE FAMILY IS USED") && tempTxt.Contains("AI A- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (fbreak.ClassDescription == "BUSINESS" && (tempTxt.Contains("AI F- FARE FAMILY IS USED") && tempTxt.Contains("AI A- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (IsValidAirline && !tempTxt.Contains("UL FARES ARE USED") && (tempTxt.Contains("UL I- FARE FAMILY IS USED") || tempTxt.Contains("UL D- FARE FAMILY IS USED") || tempTxt.Contains("UL C- FARE FAMILY IS USED") || tempTxt.Contains("UL J- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (IsValidAirline && ((tempTxt.Contains("QR R- FARE FAMILY IS USED") || tempTxt.Contains("QR I- FARE FAMILY IS USED") || tempTxt.Contains("QR D- FARE FAMILY IS USED") || tempTxt.Contains("QR C- FARE FAMILY IS USED") || tempTxt.Contains("QR J- FARE FAMILY IS USED") || tempTxt.Contains("QR A- FARE FAMILY IS USED") || tempTxt.Contains("QR A- FARE FAMILY IS USED") || tempTxt.Contains("QR A- FARE FAMILY IS USED") || tempTxt.Contains("QR P- FARE FAMILY IS USED")) || tempTxt.Contains("QR F- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (IsValidAirlinePrivate && ((tempTxt.Contains("QR A- FARE FAMILY IS USED") || tempTxt.Contains("QR P- FARE FAMILY IS USED")) || tempTxt.Contains("QR F- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (IsValidAirline && ((tempTxt.Contains("WY F- FARE FAMILY IS USED") || tempTxt.Contains("WY P- FARE FAMILY IS USED") || tempTxt.Contains("WY J- FARE FAMILY IS USED") || tempTxt.Contains("WY C- FARE FAMILY IS USED")) || tempTxt.Contains("WY D- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (IsValidAirlinePrivate && (tempTxt.Contains("WY F- FARE FAMILY IS USED") || tempTxt.Contains("WY P- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (IsValidAirline && (tempTxt.Contains("AC J- FARE FAMILY IS USED") && tempTxt.Contains("AC C- FARE FAMILY IS USED") && tempTxt.Contains("AC D- FARE FAMILY IS USED") && tempTxt.Contains("AC Z- FARE FAMILY IS USED") && tempTxt.Contains("AC P- FARE FAMILY IS USED") && tempTxt.Contains("AC O- FARE FAMILY IS USED") && tempTxt.Contains("AC E- FARE FAMILY IS USED") && tempTxt.Contains("AC N- FARE FAMILY IS USED") && tempTxt.Contains("AC J- FARE FAMILY IS USED") && tempTxt.Contains("AC C- FARE FAMILY IS USED") && tempTxt.Contains("AC D- FARE FAMILY IS USED") && tempTxt.Contains("AC Z- FARE FAMILY IS USED") && tempTxt.Contains("AC P- FARE FAMILY IS USED") && tempTxt.Contains("AC O- FARE FAMILY IS USED") && tempTxt.Contains("AC E- FARE FAMILY IS USED") && tempTxt.Contains("AC N- FARE FAMILY IS USED")))
                        {
                            continue;
                        }
                        else if (tempTxt.Contains("CHANGE IS NO LATER THAN 168 HOURS BEFORE ORIGINAL") && searchDiffInHours < 169)
                        {
                            continue;
                        }
                        else if (tempTxt.Contains(" CHARGE") && !tempTxt.Contains("CHANGE IS AFTER ORIGINAL SCHEDULED FLIGHT"))
                        {

                            IsValidSearch = true;
                            if (tempTxt.Contains("DAYS BEFORE DEPARTURE"))
                            {
                                try
                                {
                                    string[] tempString = tempTxt.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                                    // The number before the first token containing DAYS is the
                                    // limit. Each charge block is checked on its own, and a parse
                                    // failure leaves the block valid.
                                    int tempDays = Array.FindIndex(tempString, 0, w => w.Contains("DAYS"));
                                    int iTempDays = Convert.ToInt32(tempString[tempDays - 1]);
                                    // With 30 DAYS BEFORE DEPARTURE and diffInDays of 10, 30 > 10
                                    // makes the block invalid and the scan moves on.
                                    if (iTempDays > diffInDays)
                                    {
                                        IsValidSearch = false;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            if (IsValidSearch)
                            {
                                // For a non-exchange this yields NCHRG at once; for an exchange
                                // the block is ignored and the next one is tried.
                                if (tempTxt.Contains("1 CHANGE PERMITTED - NO CHARGE FOR REISSUE"))
                                {
                                    if (!IsExchange)
                                    {
                                        fbreak.ChangeFeeMethod = "NCHRG";
                                        return;
                                    }
                                    continue;
                                }
                                // Only the text before the first CHARGE (kept as DepartureType)
                                // and the text between the first and second CHARGE are used;
                                // anything after a second CHARGE is dropped.
                                string[] arrTempTxt = tempTxt.Split(new string[] { "CHARGE" }, StringSplitOptions.RemoveEmptyEntries);
                                tempTxt = "CHARGE" + arrTempTxt[1];
                                fbreak.DepartureType = arrTempTxt[0];
                                // The NO CHARGE test is run on both pieces together because
                                // splitting on CHARGE separates NO from the word itself.
                                if ((arrTempTxt[0] + tempTxt).Contains("NO CHARGE"))
                                {
                                    fbreak.ChangeFeeMethod = "NCHRG";

                                }
                                else if (tempTxt.Contains("HIGHEST FEE OF ALL FARE COMPONENTS WITHIN ALL CHANGED PRICING UNITS") || tempTxt.Contains("HIGHEST FEE OF ALL CHANGED FARE COMPONENTS"))
                                {
                                    fbreak.ChangeFeeMethod = "HFCFC";
                                    // Amounts are read by position: after "CHARGE USD 150.00 ..."
                                    // is split on single spaces, token 1 is the currency and token
                                    // 2 the amount. Extra spaces inside a line shift these
                                    // positions.
                                    FBInfo = tempTxt.Trim().Split(' ');
                                    fbreak.ChangeFeeCurrency = FBInfo[1];
                                    if (FBInfo[2].Contains("/"))
                                    {
                                        // A slashed token loses its last four characters, so
                                        // 75.00/XYZ yields 75.00.
                                        fbreak.ChangeFeeAmount = Convert.ToDouble(FBInfo[2].Substring(0, FBInfo[2].Length - 4));
                                    }
                                    else
                                    {
                                        fbreak.ChangeFeeAmount = Convert.ToDouble(FBInfo[2]);
                                    }
                                }
                                else if (tempTxt.Contains("HIGHEST FEE OF ALL FARE COMPONENTS"))
                                {
                                    fbreak.ChangeFeeMethod = "HFAFC";
                                    FBInfo = tempTxt.Trim().Split(' ');
                                    // The fee is taken only when a three-letter currency is
                                    // followed by a numeric amount; otherwise the method is set
                                    // and the amount stays 0.
                                    if (isNumeric(FBInfo[2]) && FBInfo[1].Length == 3)
                                    {
                                        fbreak.ChangeFeeCurrency = FBInfo[1];
                                        fbreak.ChangeFeeAmount = Convert.ToDouble(FBInfo[2]);
                                    }
                                }
                                else if (tempTxt.Contains("INCASE OF COMBINATIONS BETWEEN MULTIPLE FARES THE MOST RESTRICTIVE CONDITIONS WILL BE APPLICABLE"))
                                {
                                    fbreak.ChangeFeeMethod = "MRF";
                                    FBInfo = tempTxt.Trim().Split(' ');
                                    fbreak.ChangeFeeCurrency = FBInfo[1];
                                    fbreak.ChangeFeeAmount = Convert.ToDouble(FBInfo[2]);
                                }
                                else if (tempTxt.Contains("SUM OF FEES OF ALL CHANGED FARE COMPONENTS") || tempTxt.Contains("SUM OF FEES OF ALL CHANGED FARE )     COMPONENTS"))
                                {
                                    fbreak.ChangeFeeMethod = "SCFC";
                                    FBInfo = tempTxt.Trim().Split(' ');
                                    // For a slashed amount the part before '/' is used. If that
                                    // part is not numeric, the currency is cleared again and the
                                    // amount stays 0.
                                    if (FBInfo[2].Contains("/"))
                                    {
                                        fbreak.ChangeFeeCurrency = FBInfo[1];
                                        FBInfo = FBInfo[2].Trim().Split('/');
                                        if (isNumeric(FBInfo[0]))
                                        {
                                            fbreak.ChangeFeeAmount = Convert.ToDouble(FBInfo[0]);
                                        }
                                        else
                                        {
                                            fbreak.ChangeFeeCurrency = "";
                                        }
                                    }
                                    else
                                    {
                                        if (isNumeric(FBInfo[2]))
                                        {
                                            fbreak.ChangeFeeCurrency = FBInfo[1];
                                            fbreak.ChangeFeeAmount = Convert.ToDouble(FBInfo[2]);
                                        }
                                    }
                                }
                                else if (tempTxt.Contains("CHANGES EXCEPT RBD NOT PERMITTED TO THE FARE"))
                                {
                                    fbreak.ChangeFeeMethod = "CNP";
                                }

                                // The reprice instruction is read from the same charge text and
                                // stored independently of the fee method.
                                if (tempTxt.Contains("REPRICE USING FARES IN EFFECT TODAY"))
                                {
                                    fbreak.FQMethod = "FQ.B";
                                }
                                else if (tempTxt.Contains("REPRICE USING FARES IN EFFECT WHEN TKT WAS ISSUED"))
                                {
                                    fbreak.FQMethod = "FQ.T.B";
                                }
                                // Returning here, fee or not, skips the final zero-amount check.
                                return;
                            }
                        }
                        else if (tempTxt.Contains("NO CHARGE"))
                        {

                            fbreak.ChangeFeeMethod = "NCHRG";
                            if (!IsValidAirline && !IsValidAirlinePrivate)
                                return;
                        }
                        else if (tempTxt.Contains("CHANGE IS BEFORE ORIGINAL SCHEDULED FLIGHT") && !IsValidAirline && !IsValidAirlinePrivate)
                        {
                            return;
                        }
                    }
                }
                // Reaching this point means no block returned, so the fee is cleared and the check
                // after the try reports the problem.
                fbreak.ChangeFeeCurrency = "";
                fbreak.ChangeFeeAmount = 0;
            }
            catch (Exception ex)
            {

                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                throw;
            }
            // This check is reached only when the loop finished without returning. At that point
            // the amount has just been reset to 0, so the message is always set.
            if (Convert.ToInt32(fbreak.ChangeFeeAmount) == 0)
            {
                mFareFiled.information = "Problem while reading change fee";
            }
        }
    }
}
