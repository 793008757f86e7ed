/*
 * Turns a ticket's fare ladder into a list of fare breaks and reads fare display and rule text for
 * derived classes. A caller sets TicketDetails first. getFareBreakSegment then adds city, country
 * and continent to each PNR segment and walks the ladder token by token. It pairs recognised codes
 * into origin-destination legs checked against the segments, and closes a fare break at each
 * amount or IT/BT token. GetFDLinenumber finds the numbered fare display line that carries a given
 * amount, and GetCATData fetches category text for that line. GetFee and noShow pull charges and
 * no-show rules out of single lines of that text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MIRETOR.ReissueRefundRule
{
    /// <summary>
    /// Abstract base whose only state is TicketDetails; only getFareBreakSegment reads or writes
    /// it, and the other helpers work on the strings and fareBreak passed to them.
    /// </summary>
    abstract class RuleEngine
    {
        /// <summary>
        /// Must be set before getFareBreakSegment runs, which reads its PNRAllSegmentList and
        /// FareLadder, fills city, country and continent on each segment, and may set
        /// SearchPrvTicket and TktStatus.
        /// </summary>
        public PNRTicket TicketDetails { get; set; }
        /// <summary>
        /// Returns an error code as Key (empty, USED or USEDEXCHANGE) and the parsed fare breaks as
        /// Value; a USEDEXCHANGE found during parsing can replace an earlier USED.
        /// </summary>
        protected KeyValuePair<string, List<fareBreak>> getFareBreakSegment()
        {
            try
            {
                PNRSegment seg = new PNRSegment();
                List<PNRSegment> pnrAllsegmentList = TicketDetails.PNRAllSegmentList;
                PNRSegment SegDetails = new PNRSegment();
                // Works on a local copy, so TicketDetails.FareLadder itself is left unchanged by
                // the edits below.
                string FareLadder = TicketDetails.FareLadder;
                string ErrorMsg = string.Empty;

                //START --REMOVE SPACE AFTER X/ TO AVOID PARSING FAILURE
                FareLadder = FareLadder.Replace("X/ ", "X/").Trim();
                //END --REMOVE SPACE AFTER X/ TO AVOID PARSING FAILURE

                //START --CHECKING FOR SEGMENT AVAILABITY IN FARE LADDER i.e LF
                for (int j = 0; j < pnrAllsegmentList.Count; j++)
                {
                    // Each pass enriches one segment and then strips that segment's full fare
                    // basis from the ladder, so mostly codes, carriers and amounts remain as
                    // tokens.
                    SegDetails = pnrAllsegmentList[j];

                    var depdetails = clsCommon.GetAirportToCityCode(SegDetails.DepartureAirport);
                    SegDetails.DepartureCity = depdetails.Key;
                    SegDetails.DepartureCountry = depdetails.Value;
                    SegDetails.DepartureContinent = clsCommon.GetContinents(depdetails.Value);

                    var arrdetails = clsCommon.GetAirportToCityCode(SegDetails.ArrivalAirport);
                    SegDetails.ArrivalCity = arrdetails.Key;
                    SegDetails.ArrivalCountry = arrdetails.Value;
                    SegDetails.ArrivalContinent = clsCommon.GetContinents(arrdetails.Value);

                    FareLadder = FareLadder.Replace(SegDetails.FareBasisFull, "")
                        .Replace("E ND", "END");
                    // Puts a space before the flight text when none precedes it, so the later
                    // Split(' ') yields it as its own token.
                    if (!FareLadder.Contains(" " + SegDetails.Flight))
                    {
                        FareLadder = FareLadder.Replace(SegDetails.Flight, " " + SegDetails.Flight);
                    }
                    // Collapses the runs of spaces left by the removals, so splitting gives no
                    // empty tokens between words.
                    FareLadder = Regex.Replace(FareLadder, @"\s{2,}", " ");
                    FareLadder = FareLadder.Replace("  ", " ");
                }

                // Any coupon marked USED flags the ticket USED here, but parsing still continues
                // and the fare breaks are still returned.
                seg = pnrAllsegmentList.Find(s => s.Coupon == "USED");
                if (seg != null)
                {
                    ErrorMsg = "USED";
                }


                // Collects every city and airport code at both ends of all segments into one match
                // set; Union drops duplicates.
                var deptCity = pnrAllsegmentList.Select(item => item.DepartureCity).ToList();
                var arrCity = pnrAllsegmentList.Select(item => item.ArrivalCity).ToList();
                var lstcities = deptCity.Union(arrCity).ToList();

                var deptAirport = pnrAllsegmentList.Select(item => item.DepartureAirport).ToList();
                var arrAirport = pnrAllsegmentList.Select(item => item.ArrivalAirport).ToList();
                var lstAirport = deptAirport.Union(arrAirport).ToList();


                lstcities = lstcities.Union(lstAirport).ToList();
                //END --CHECKING FOR SEGMENT AVAILABITY IN FARE LADDER i.e LF

                string[] FareLadderSplit = FareLadder.Split(' ');
                string currentLine = string.Empty;
                string city = string.Empty;
                string originCity = string.Empty;
                string origCurrency = string.Empty;
                string destCity = string.Empty;
                string airline = string.Empty;
                string DomForeign = string.Empty;

                // Set by a dash in a token; the next recognised code then starts a new chain
                // instead of closing a leg, so no leg is built across the dash.
                bool isFareBreakPt = false;

                List<OrigDestination> LstorigDestination = new List<OrigDestination>();
                List<fareBreak> lstfareBreaks = new List<fareBreak>();
                fareBreak fbreak = null;

                string MileageRouting = string.Empty;

                for (int i = 0; i < FareLadderSplit.Length; i++)
                {
                    // Each space-separated token is handled in turn: strip prefixes, then treat it
                    // as a code, a carrier or an amount.
                    currentLine = FareLadderSplit[i].ToString().Trim();

                    // The ladder is read only up to the NUC total token; everything after it is
                    // ignored.
                    if (currentLine.Contains("NUC"))
                    {
                        break;
                    }

                    // For a token with slashes only the part after the last slash is kept, e.g.
                    // 'X/AAA' gives 'AAA'.
                    string[] FareMile = currentLine.Split('/');

                    if (FareMile.Length > 1)
                    {
                        currentLine = FareMile[FareMile.Length - 1];
                    }
                    // The dash is removed so the remaining text can still match as a code, e.g.
                    // '-AAA' gives 'AAA' with the break flag set.
                    if (currentLine.Contains("-"))
                    {
                        isFareBreakPt = true;
                        currentLine = currentLine.Replace("-", "");
                    }
                    // Cleared on every token, so a fare break only receives a mileage code parsed
                    // from its own amount token.
                    MileageRouting = "";
                    if (currentLine.Contains("M"))
                    {
                        string[] ResultValue = currentLine.Split('M');
                        // A leading 5, 10, 15, 20 or 25 before M marks a mileage surcharge percentage.
                        // The city code after the M is kept for parsing, and the prefix is carried
                        // into the fare break's MileageRouting, for example "25MDEL" becomes DEL
                        // with "25M".
                        if (ResultValue[0] == "5" || ResultValue[0] == "10" || ResultValue[0] == "15" || ResultValue[0] == "20" || ResultValue[0] == "25")
                        {
                            currentLine = ResultValue[1];
                            MileageRouting = ResultValue[0] + "M";
                        }
                        else if (currentLine.Substring(0, 1) == "M" && clsCommon.isNumeric(ResultValue[1]))
                        {
                            // A bare M before a numeric value, e.g. 'M250.00', leaves '250.00'
                            // with routing 'M'.
                            currentLine = ResultValue[1];
                            MileageRouting = "M";
                        }
                    }
                    // Three-letter tokens are taken as city or airport codes.
                    if (currentLine.Length == 3)
                    {
                        city = currentLine;

                        //  if City/Airport Not found .
                        string cityfind = lstcities.Find(s => s == city);

                        // When the code is not in the match set, the segment list is searched
                        // directly by either end's city or airport.
                        if (cityfind == null)
                        {
                            seg = TicketDetails.PNRAllSegmentList.Find(s => s.ArrivalCity == city || s.ArrivalAirport == city || s.DepartureCity == city || s.DepartureAirport == city);

                        }

                        if (cityfind != null || seg != null)
                        {
                            // The first recognised code becomes the origin of the first leg.
                            if (originCity == "")
                            {
                                originCity = city;
                            }
                            else
                            {
                                // After a dash the code only restarts the chain as a new origin.
                                if (isFareBreakPt)
                                {
                                    originCity = city;
                                }
                                else
                                {
                                    // Otherwise the code closes a leg from the current origin,
                                    // e.g. tokens AAA then BBB give leg AAA-BBB, and BBB becomes
                                    // the next origin.
                                    destCity = city;
                                    OrigDestination origDest = new OrigDestination();

                                    origDest.originCity = originCity;
                                    origDest.DestinationCity = destCity;
                                    // The leg must match a segment by city or airport at each end;
                                    // the leg takes that segment's fare basis and is marked O when
                                    // its coupon is OPEN, ARPT or CKIN.
                                    seg = pnrAllsegmentList.Find(s => (s.DepartureCity == originCity || s.DepartureAirport == originCity) && (s.ArrivalCity == destCity || s.ArrivalAirport == destCity));

                                    if (seg != null)
                                    {
                                        origDest.FareBasis = seg.FareBasis;
                                        if (seg.Coupon == "OPEN" || seg.Coupon == "ARPT" || seg.Coupon == "CKIN")
                                        {
                                            origDest.SectorStatus = "O";
                                        }
                                        // Only legs matched to a segment are kept, and an
                                        // unmatched leg is dropped.
                                        LstorigDestination.Add(origDest);
                                    }
                                    else if (pnrAllsegmentList != null && pnrAllsegmentList[0].Coupon == "USED")
                                    {

                                        // An unmatched leg sets SearchPrvTicket to Y and the
                                        // status USEDEXCHANGE on both branches, whatever the first
                                        // coupon holds.
                                        TicketDetails.SearchPrvTicket = "Y";
                                        ErrorMsg = "USEDEXCHANGE";
                                        TicketDetails.TktStatus = "USEDEXCHANGE";

                                    }
                                    else
                                    {

                                        TicketDetails.SearchPrvTicket = "Y";
                                        ErrorMsg = "USEDEXCHANGE";
                                        TicketDetails. TktStatus = "USEDEXCHANGE";
                                    }
                                    originCity = destCity;
                                }
                                // The break flag is cleared once a later code has been used, but
                                // not when the code was the very first origin.
                                isFareBreakPt = false;
                            }
                        }
                    }
                    // Two-letter tokens other than IT and BT are carrier codes, joined with '~',
                    // and one already present is skipped, e.g. XX, XX, YY gives '~XX~YY'.
                    if (currentLine.Length == 2 && currentLine != "IT" && currentLine != "BT")
                    {
                        if (!airline.Contains(currentLine))
                            airline = airline + "~" + currentLine;
                    }
                    else if (currentLine.Length > 1)
                        if (clsCommon.isNumeric(currentLine.PadRight(10).Substring(0, (currentLine.Length - 2))) || currentLine == "IT" || currentLine == "BT")
                        {
                            // The amount test above looks at all but the last two characters, so a
                            // two-letter suffix is allowed; a break is built only when at least
                            // one leg has been collected, and otherwise the token is skipped.
                            if (LstorigDestination.Count > 0)
                            {
                                // Copies the legs before the shared list is cleared below, so each
                                // fare break keeps its own list.
                                List<OrigDestination> dummyOrigDest = LstorigDestination.ToList();
                                fbreak = new fareBreak();
                                fbreak.airline = airline;
                                // The break runs from the first leg's origin to the last leg's
                                // destination, e.g. legs AAA-BBB and BBB-CCC give AAA-CCC.
                                fbreak.fareBreakorigin = LstorigDestination[0].originCity;
                                fbreak.fareBreakDestination = LstorigDestination[LstorigDestination.Count - 1].DestinationCity;
                                fbreak.DomInt = findDomInt(fbreak.fareBreakorigin, fbreak.fareBreakDestination);


                                // Origin country and continent come from the first segment
                                // departing the break origin by city.
                                seg = pnrAllsegmentList.Find(s => s.DepartureCity == fbreak.fareBreakorigin);
                                // Falls back to the airport code when the origin was written as an
                                // airport and not a city.
                                if (seg == null)
                                {
                                    seg = pnrAllsegmentList.Find(s => s.DepartureAirport == fbreak.fareBreakorigin);
                                }
                                fbreak.fareBreakoriginCountry = seg.DepartureCountry;
                                fbreak.fareBreakoriginContinent = seg.DepartureContinent;

                                seg = pnrAllsegmentList.Find(s => s.ArrivalCity == fbreak.fareBreakDestination);
                                // The break is marked O when any of its legs is O.
                                var cpnStatus = LstorigDestination.FirstOrDefault(s => s.SectorStatus == "O");
                                if (cpnStatus != null && cpnStatus.SectorStatus != null)
                                {
                                    fbreak.CouponStatus = cpnStatus.SectorStatus;
                                }
                                if (seg == null)
                                {
                                    seg = pnrAllsegmentList.Find(s => s.ArrivalAirport == fbreak.fareBreakDestination);
                                }
                                // Destination country, continent and the flight date come from the
                                // segment arriving at the break destination.
                                fbreak.fareBreakDestinationCountry = seg.ArrivalCountry;
                                fbreak.fareBreakDestinationContinent = seg.ArrivalContinent;

                                // When the whole token does not pass isNumeric, its last two
                                // characters are dropped before storing, e.g. '125.00XY' is stored
                                // as '125.00'.
                                if (!clsCommon.isNumeric(currentLine))
                                    currentLine = currentLine.Substring(0, (currentLine.Length - 2));
                                fbreak.amount = currentLine;
                                fbreak.flightDate = seg.FlightDate;
                                fbreak.MileageRouting = MileageRouting;
                                fbreak.originDestination = dummyOrigDest;
                                lstfareBreaks.Add(fbreak);
                                // Cleared so the next break starts collecting legs and carriers
                                // afresh.
                                LstorigDestination.Clear();
                                airline = "";
                            }
                        }
                }


                if ((ErrorMsg != "USED"))
                {
                    // The first fare leg must match the first PNR segment's city pair, or its
                    // airport pair. If it does not, the ticket is reported as USED, just as when
                    // any coupon is flagged USED.
                    string InPNRDepArr = pnrAllsegmentList[0].DepartureCity + pnrAllsegmentList[0].ArrivalCity;
                    // Compares joined codes, e.g. a first segment AAA to BBB gives 'AAABBB', which
                    // must equal the first leg's origin followed by its destination.
                    if (lstfareBreaks.Count > 0)
                    {
                        string FareLadderDepArr = lstfareBreaks[0].originDestination[0].originCity + lstfareBreaks[0].originDestination[0].DestinationCity;
                        if (InPNRDepArr != FareLadderDepArr && pnrAllsegmentList[0].DepartureAirport + pnrAllsegmentList[0].ArrivalAirport != FareLadderDepArr)
                        {
                            ErrorMsg = "USED";

                        }

                    }

                }
                // The code is empty when no coupon is USED and every leg matched a segment.
                return new KeyValuePair<string, List<fareBreak>>(ErrorMsg, lstfareBreaks);
            }
            catch (Exception ex)
            {
                // Logs the message, stack trace and inner exception, then rethrows while keeping
                // the original stack.
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                throw;
            }

        }

        // This method will found no. of characters of first FD/FXB line no. and also for FXB line no.
        protected int GetFDLinenumber(string gdResult, string fare, string SearchMileageRouting = "", string TCCode = "")
        {
            // Returns the display line number whose fare matches the amount, or 0 when nothing
            // matches or the display reports no fares or an invalid entry.
            try
            {
                List<FareDsplFB> tsmlist = new List<FareDsplFB>();
                FareDsplFB tsm = new FareDsplFB();
                string inputLine = String.Empty;
                string inputLineN = String.Empty;
                string fareleg = String.Empty;

                string TCCodeNN = String.Empty;

                if (gdResult.Contains("NO FARES FOUND FOR INPUT REQUEST") || gdResult.Contains("ENTRY NOT A VALID REQUEST"))
                {
                    return 0;
                }
                string[] lstFareOutput = gdResult.Split(new string[] { "@" }, StringSplitOptions.None);
                int index = Array.FindIndex(lstFareOutput, w => w.Contains("CX    FARE   FARE")) + 1;
                //Parse the FD display. Line Start with 01 or 02 values.
                if (TCCode == "")
                {
                    // Lines are padded to 64 characters so the fixed-column Substring calls stay
                    // in range: characters 1-2 hold the line number, 8-16 the fare with R removed,
                    // 56-58 the routing type; the last line is not read.
                    for (int i = index; i < lstFareOutput.Length - 1; i++)
                    {
                        inputLine = lstFareOutput[i].PadRight(64);
                        if (clsCommon.isNumeric(inputLine.Substring(1, 2).Trim()))
                        {
                            tsm.lineNumber = inputLine.Substring(1, 2).Trim();
                            tsm.Fare = inputLine.Substring(8, 9).Trim().Replace("R", "");
                            tsm.MileageRoutingType = inputLine.Substring(56, 3).Trim();
                            tsmlist.Add(tsm);
                        }
                    }
                }
                else
                {
                    // With a TCCode, a numbered line is kept only when the text after the colon on
                    // the following line equals TCCode; stopping one short keeps lines[i + 1] in
                    // range.
                    for (int i = index; i < lstFareOutput.Length - 1; i++)
                    {
                        inputLine = lstFareOutput[i].PadRight(64);
                        inputLineN = lstFareOutput[i + 1].PadRight(64);
                        if (clsCommon.isNumeric(inputLine.Substring(1, 2).Trim()) && inputLineN.Substring(inputLineN.IndexOf(":") + 1, (inputLineN.Length - (inputLineN.IndexOf(":") + 1))).Trim() == TCCode)
                        {
                            tsm.lineNumber = inputLine.Substring(1, 2).Trim();
                            tsm.Fare = inputLine.Substring(8, 9).Trim().Replace("R", "");
                            tsm.MileageRoutingType = inputLine.Substring(56, 3).Trim();
                            tsmlist.Add(tsm);
                        }
                    }
                }


                //Couple of scenario get fare matched 1 line up or less by 0.01 or no match at all.
                //In order to exculde fare mis-match condition, below is fail case to cover faremismatch scenario.
                double tempFare = 0;
                // An unparsable fare leaves tempFare at 0, so the candidates below are built
                // around zero.
                double.TryParse(fare, out tempFare);
                // Candidates are compared as strings, e.g. fare '100' gives 100.01, 99.99, 200,
                // 199.99 and 200.01, so a display fare must be written the same way
                // Convert.ToString writes the double.
                string roundFareA = Convert.ToString(Convert.ToDouble(tempFare) + 0.01);
                string roundFareS = Convert.ToString(Convert.ToDouble(tempFare) - 0.01);
                string doubleFare = Convert.ToString(Convert.ToDouble(tempFare) * 2);
                string doubleRoundFareA = Convert.ToString(Convert.ToDouble(doubleFare) - 0.01);
                string doubleRoundFareS = Convert.ToString(Convert.ToDouble(doubleFare) + 0.01);

                // The first collected line that equals the fare or any candidate wins.
                FareDsplFB fsm_line = tsmlist.Find(s => s.Fare == fare || s.Fare == roundFareA || s.Fare == roundFareS || s.Fare == doubleFare || s.Fare == doubleRoundFareA || s.Fare == doubleRoundFareS);
                if (fsm_line.Fare != null)
                {
                    return Convert.ToInt16(fsm_line.lineNumber);
                }
                //XO exception.
                fsm_line = tsmlist.Find(s => s.Fare.Replace("R", "") == doubleFare);
                if (fsm_line.Fare != null)
                {
                    return Convert.ToInt16(fsm_line.lineNumber);
                }
                //in case mileage routing present then verify with 10% & 25% mileage routing.
                if (SearchMileageRouting != "")
                {
                    // Only M and MR routing lines are tried; clsFP.GetMileageRouting gives each
                    // line's amount for SearchMileageRouting, and the first one equal to fare is
                    // returned.
                    tsmlist = tsmlist.Where(x => x.MileageRoutingType == "M" || x.MileageRoutingType == "MR").ToList();
                    for (int j = 0; j < tsmlist.Count; j++)
                    {
                        tsm = tsmlist[j];
                        //Verify Mileage Percentage
                        fareleg = clsFP.GetMileageRouting(tsm.lineNumber, SearchMileageRouting);
                        if (fareleg == fare)
                        {
                            return Convert.ToInt16(tsm.lineNumber);
                        }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                throw;
            }
        }

        // This method will greb data for that particular line no. and cat def.
        protected string GetCATData(int fdlineNo, int catNo)
        {
            try
            {
                string sCommand = string.Empty;
                string sResult = string.Empty;

                sCommand = "FN*" + fdlineNo.ToString() + "/" + catNo;
                sResult = clsFP.SendCommandAndGetResult(sCommand);
                return sResult;
            }
            catch
            {
                throw;
            }
        }

        // This method will tell what is the cancellation charge percentage and currency.
        protected static KeyValuePair<string, string> GetFee(string currentLine, int diffInDays)
        {
            // Returns the currency code as Key and the amount as Value; both stay empty when the
            // line contains no listed currency code.
            try
            {
                string[] arrCurrencyCodeList = new string[] { };
                string amount = string.Empty;
                string tempCurrency = string.Empty;

                if (arrCurrencyCodeList.Length == 0)
                {
                    // The array was just created empty, so the currency codes are always loaded
                    // here.
                    arrCurrencyCodeList = clsCommon.GetCurrencyList();
                }
                string charge = string.Empty;
                currentLine = currentLine.Replace("PENALTY", "");
                // Splits on every listed code: feeTemp[0] is the text before the first code and
                // feeTemp[1] the text up to the next one.
                string[] feeTemp = currentLine.Split(arrCurrencyCodeList, StringSplitOptions.None);

                if (feeTemp.Length > 1)
                {
                    string[] arrcharge = new string[100];
                    string temp = string.Empty;

                    // With a DAYS clause, an OUTSIDE piece after a second code and more than 7
                    // days to go, the third piece is read instead; the offset uses the length of
                    // the list's first entry for the removed code.
                    if (feeTemp.Length > 1 && feeTemp[1].Contains("DAYS") && diffInDays > 7 && feeTemp.Length >= 3 && feeTemp[2].Contains("OUTSIDE"))
                    {
                        temp = currentLine.Substring(feeTemp[0].Length + arrCurrencyCodeList[0].Length + feeTemp[1].Length, feeTemp[2].Length).TrimStart();
                    }
                    else
                    {
                        // Starting at the code's position and taking the length of the next piece
                        // returns the code and most of that piece, e.g. 'CHARGE USD 50 FOR CANCEL'
                        // gives 'USD 50 FOR CAN' when USD is listed.
                        temp = currentLine.Substring(feeTemp[0].Length, feeTemp[1].Length).TrimStart();
                    }

                    arrcharge = temp.Replace("CHARGE ", "").Split(' ');
                    if (arrcharge[0].Length == 3)
                    {
                        // Slashes and dashes are dropped and trailing dots trimmed, e.g. '50/-'
                        // gives '50'.
                        amount = arrcharge[1].Replace("/", "").Replace("-", "").TrimEnd('.');
                        if (clsCommon.isNumeric(amount))
                        {
                            charge = arrcharge[0];
                        }
                        else
                        {
                            // When the word after the code is not numeric, the amount is taken
                            // from the last word before the code instead.
                            tempCurrency = arrcharge[0];
                            temp = currentLine.Substring(0, feeTemp[0].Length).TrimStart();
                            arrcharge = temp.Split(' ');
                            amount = arrcharge[arrcharge.Length - 1];
                            if (clsCommon.isNumeric(amount))
                            {
                                charge = tempCurrency;
                            }
                        }
                    }
                    else if (clsCommon.isNumeric(arrcharge[0].Substring(3)))
                    {
                        // A code written against its amount, e.g. 'USD50', is split into 'USD' and
                        // '50'.
                        charge = arrcharge[0].Substring(0, 3);
                        amount = arrcharge[0].Substring(3);
                    }
                }
                return new KeyValuePair<string, string>(charge, amount);
            }
            catch
            {

                throw;
            }

        }

        // This method will tell no Show cancelaltion charge if there.
        protected void noShow(string currentLine, fareBreak fbreak, int diffInHours)
        {
            // Sets no-show fields on fbreak from phrases in one line of rule text; later matching
            // phrases overwrite remarks set by earlier ones, and the first matching hour rule
            // returns.
            try
            {
                string Text = currentLine;

                if (Text.Contains("100 PERCENT OF BASIC FARE WILL BE FORFEITED"))
                {
                    fbreak.NoShowRemark = "100 PERCENT OF BASIC FARE WILL BE FORFEITED";
                }

                if (Text.Contains("NO SHOW NON REFUNDABLE IN CASE OF CANCELLATION") ||
                    Text.Contains("TICKET IS NON-REFUNDABLE IN CASE OF NO-SHOW"))
                {
                    fbreak.NoShowRule = "NO SHOW NON REFUNDABLE IN CASE OF CANCELLATION";
                    fbreak.NoShowRemark = "NONREF";
                }

                // ADD replaces any NONREF remark set just above from the same line.
                if (Text.Contains("BE APPLICABLE IN ADDITION TO THE NO SHOW PENALTY"))
                {
                    fbreak.NoShowRemark = "ADD";
                }

                // Hour rules are checked from one hour up to 24 hours, and the first match
                // returns, so a line with a one-hour phrase never reaches the two-hour or 24-hour
                // checks.
                if (Text.Contains("LESS THAN ONE HOUR BEFORE DEPARTURE- TOTAL BASIC FARE WILL BE FORFEITED") ||
                    Text.Contains("LESS THAN ONE HOUR BEFORE DEPARTURE - 100 PERCENT OF BASIC FARE WILL BE FORFEITED"))
                {
                    fbreak.NoShowRule = "LESS THAN ONE HOUR";
                    fbreak.NoShowRemark = "NONREF";
                    fbreak.NoShowAmount = 0;
                    return;
                }

                if (Text.Contains("PERMITTED TILL 1 HR BEFORE SCHEDULED DEPARTURE"))
                {
                    fbreak.NoShowRule = "LESS THAN ONE HOUR";
                    return;
                }

                if (Text.Contains("TWO HOURS OF FLIGHT DEPARTURE") ||
                    Text.Contains("BOOKING ATLEAST 02 HOURS BEFORE DEPARTURE OF THE"))
                {
                    // A NONREF remark already on fbreak, from this call or an earlier one, is
                    // copied into NoShowRemark2 before the rule is set.
                    if (fbreak.NoShowRemark == "NONREF")
                    {
                        fbreak.NoShowRemark2 = "NONREF";
                    }
                    fbreak.NoShowRule = "LESS THAN TWO HOUR";
                    return;
                }

                if (Text.Contains("LESS THAN 24 HOUR BEFORE DEPARTURE - 100 PERCENT OF BASIC FARE WILL BE FORFEITED") ||
                    Text.Contains("NOT PERMITTED LESS THAN 24 HOURS BEFORE DEPARTURE"))
                {
                    fbreak.NoShowRule = "LESS THAN 24 HOUR";
                    fbreak.NoShowRemark = "NONREF";
                    // The no-show amount is copied from ChangeFeeAmount, so that field must
                    // already be filled for the amount to be non-zero.
                    fbreak.NoShowAmount = fbreak.ChangeFeeAmount;
                    return;
                }

                return;
            }
            catch
            {

                throw;
            }
        }

        private string findDomInt(string origin, string destination)
        {
            try
            {
                string citylist = "BDQ/CJB/IXU/JAI/IXL/IXB/ATQ/BHU/SSE/IXZ/KUU/SLV/VTZ/PAT/PGH/RJA/JGA/UDR/BBI/DEL/CCU/TRV/IXP/AGR/SHL/IXC/BHO/HJR/KLH/KNU/IXJ/HBX/RPR/RUP/IXE/IXK/BOM/BPM/IMF/BLR/HYD/IXY/NDC/SXV/DBD/GWL/AJL/NAG/IXA/LUH/DMU/GAY/IDR/DIU/IXH/JDH/VGA/IXT/GAU/RAJ/TIR/GOP/JLR/IXW/CCJ/TCR/SXR/VNS/IXV/IXI/AGX/AMD/TRZ/MYQ/PNQ/IXM/IXD/GOI/COK/DHM/RRK/JRH/ISK/STV/VDY/PBD/TEZ/MAA/BHJ/IXS/LKO/DEP/IXG/DED/IXR/DIB";

                if (!citylist.Contains(origin))
                {
                    return "I";
                }

                if (!citylist.Contains(destination))
                {
                    return "I";
                }

                return "D";
            }
            catch
            {

                throw;
            }
        }
    }


}
