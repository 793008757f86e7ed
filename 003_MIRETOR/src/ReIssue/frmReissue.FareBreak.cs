/*
 * Reads the reissue ticket's fare ladder, turns it into fare-break records and sector lists, and
 * drives host commands for itinerary building and fare quotes through clsFP. getFareBreakSegment
 * works only on data already loaded into mPNRTicket: it reads PNRAllSegmentList, FareLadder and
 * ChangeSegments, and writes city, country and continent into the segment objects and status flags
 * into the ticket. GetSegForFareQuote gets its ladder from GetFareLatter, which asks the host for
 * a fare quote and reads its lines, and it maps airports through AirportToCityCode.
 * CreateitineraryFQ sells each HS change segment and then files either a manual fare or
 * mFareFiled.FQCommand. The remaining handlers keep the change-fee grid totals and the tax or EMD
 * mode in step with the radio buttons the user picks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MIRETOR;

namespace ReIssue
{
    public partial class frmReissue : Form
    {
        #region Fare Break
        /// <summary>
        /// Get Fare Break values sectors wise
        /// </summary>
        private KeyValuePair<string, List<fareBreak>> getFareBreakSegment()
        {
            try
            {
                // Reused as the result of each lookup below. A Find that matches nothing sets it
                // to null, so every later use depends on the most recent search.
                PNRSegment fndTktSegment = new PNRSegment();
                List<PNRSegment> lstsegment = mPNRTicket.PNRAllSegmentList;
                PNRSegment segment = new PNRSegment();
                string lstrFareLadder = mPNRTicket.FareLadder;
                string tktstatus = string.Empty;

                // Later code calls PaxType.ToUpper(), so a null passenger type is replaced with
                // ADULT before parsing starts.
                if (mPNRTicket.PaxType == null)
                {
                    mPNRTicket.PaxType = "ADULT";
                }

                // First pass over every ticket segment. It fills in the city, country and
                // continent of each segment, since later matching compares ladder tokens with city
                // codes as well as airport codes. It also reshapes the ladder text so that points,
                // carriers and amounts split into separate space-separated tokens.
                for (int tickseg = 0; tickseg < lstsegment.Count; tickseg++)
                {
                    segment = lstsegment[tickseg];
                    KeyValuePair<string, string> lstrAirportCode = clsCommon.GetAirportToCityCode(segment.DepartureAirport);
                    segment.DepartureCity = lstrAirportCode.Key;
                    segment.DepartureCountry = lstrAirportCode.Value;
                    segment.DepartureContinent = clsCommon.GetContinents(lstrAirportCode.Value);
                    lstrAirportCode = clsCommon.GetAirportToCityCode(segment.ArrivalAirport);
                    segment.ArrivalCity = lstrAirportCode.Key;
                    segment.ArrivalCountry = lstrAirportCode.Value;
                    segment.ArrivalContinent = clsCommon.GetContinents(lstrAirportCode.Value);

                    // Puts spaces around NUC so it becomes its own token, which the parsing loop
                    // below stops at. Doubled spaces from repeated passes are collapsed at the end
                    // of each pass.
                    lstrFareLadder = lstrFareLadder.Replace("NUC", " NUC ");
                    // The city codes are swapped for placeholders while the fare basis is removed
                    // and the carrier code is spaced out. This keeps those replacements from
                    // altering a city code that shares their letters. The codes are put back
                    // afterwards.
                    lstrFareLadder = lstrFareLadder.Replace(segment.ArrivalCity, "xxxxz");
                    lstrFareLadder = lstrFareLadder.Replace(segment.DepartureCity, "xxxx1");
                    // After the fare basis is removed, any END that was split into "E ND" is
                    // joined back together.
                    lstrFareLadder = lstrFareLadder.Replace(segment.FareBasisFull, "").Replace("E ND", "END");
                    // Puts a space before the carrier code so it separates from the point in front
                    // of it.
                    lstrFareLadder = lstrFareLadder.Replace(segment.Flight, " " + segment.Flight);
                    if (!lstrFareLadder.Contains(" " + segment.Flight))
                    {
                        lstrFareLadder = lstrFareLadder.Replace(segment.Flight, " " + segment.Flight);
                    }
                    lstrFareLadder = lstrFareLadder.Replace("xxxxz", segment.ArrivalCity);
                    lstrFareLadder = lstrFareLadder.Replace("xxxx1", segment.DepartureCity);

                    //now check for Q
                    if (lstrFareLadder.Contains("Q "))
                    {
                        int indx = lstrFareLadder.IndexOf("Q ");
                        lstrFareLadder = lstrFareLadder.Substring(0, indx).Replace(segment.DepartureCity, segment.DepartureCity + " ") + lstrFareLadder.Substring(indx);
                        lstrFareLadder = lstrFareLadder.Substring(0, indx).Replace(segment.ArrivalCity, segment.ArrivalCity + " ") + lstrFareLadder.Substring(indx);
                    }
                    else
                    {
                        // With no Q token, a space is added after every occurrence of the
                        // departure and arrival cities.
                        lstrFareLadder = lstrFareLadder.Replace(segment.DepartureCity, segment.DepartureCity + " ");
                        lstrFareLadder = lstrFareLadder.Replace(segment.ArrivalCity, segment.ArrivalCity + " ");
                    }
                    // Collapses each run of whitespace to one space, so the split below mostly
                    // gives one item per token.
                    lstrFareLadder = System.Text.RegularExpressions.Regex.Replace(lstrFareLadder, @"\s+", " ");

                }

                // If any segment's coupon is USED, the returned status starts as USED. Later steps
                // can set it to USEDEXCHANGE, or to USED through the first-sector check.
                fndTktSegment = lstsegment.Find(s => s.Coupon == "USED");
                if (fndTktSegment != null)
                {
                    tktstatus = "USED";
                }
                //All Cities
                List<string> lstrAllSectorCityCode = lstsegment.Select(item => item.DepartureCity).ToList<string>();
                List<string> lstrAllSectorCityArrCode = lstsegment.Select(item => item.ArrivalCity).ToList<string>();
                var lstrAllSectorCityCodeDisArv = lstrAllSectorCityCode.Union(lstrAllSectorCityArrCode).ToList<string>();

                //All Airports
                List<string> lstrAllSectorAiportCode = lstsegment.Select(item => item.DepartureAirport).ToList<string>();
                List<string> lstrAllSectorAirArrCode = lstsegment.Select(item => item.ArrivalAirport).ToList<string>();
                var lstrAllSectorAiror = lstrAllSectorAiportCode.Union(lstrAllSectorAirArrCode).ToList<string>();

                lstrAllSectorCityCodeDisArv = lstrAllSectorCityCodeDisArv.Union(lstrAllSectorAiror).ToList<string>();

                string[] arrFareLadder = lstrFareLadder.Split(' ');
                string lstrFare = string.Empty;
                string lstrOriginCity = string.Empty;
                string lstrDestiCity = string.Empty;
                string lstrAirLine = string.Empty;
                // Set by a token that contained "-". While it is set, the next point recognised
                // after the origin becomes a new origin instead of closing an origin-destination
                // pair, so no pair is recorded across that gap.
                bool plusVal = false;
                List<OrigDestination> lstOriginDestination = new List<OrigDestination>();
                List<fareBreak> lstFareBreak = new List<fareBreak>();
                fareBreak objFareBreak = null;
                string lstrMileageRouting = string.Empty;
                // Set when a point token is followed by a bare "Q" token. At the next fare break,
                // the amount is taken from the token after the amount token, if that token is
                // numeric.
                bool fareBreakEndSector = false;
                for (int i = 0; i < arrFareLadder.Length; i++)
                {
                    lstrFare = arrFareLadder[i].ToString().Trim();
                    // Tokens from the first one containing NUC onwards are not parsed.
                    if (lstrFare.Contains("NUC"))
                    {
                        break;
                    }
                    // Only the text after the last slash is kept. For example, "X/CCC" becomes
                    // "CCC".
                    string[] fareSplit = lstrFare.Split('/');
                    if (fareSplit.Length > 1)
                    {
                        lstrFare = fareSplit[fareSplit.Length - 1];
                    }
                    // A leading or embedded minus is removed and the flag is raised. For example,
                    // "-CCC" becomes "CCC" with plusVal true.
                    if (lstrFare.Contains("-"))
                    {
                        plusVal = true;
                        lstrFare = lstrFare.Replace("-", "");
                    }
                    if (lstrFare.Contains("//"))
                    {
                        plusVal = true;
                    }
                    lstrMileageRouting = "";
                    // Separates a mileage prefix from the value. "10M250.00" gives fare "250.00"
                    // and routing "10M", and "M250.00" gives "250.00" and "M". A 3-letter code
                    // containing M is left unchanged because its part before M is not in the list
                    // and its remainder is not numeric.
                    if (lstrFare.Contains("M"))
                    {
                        string[] strSegmetFareLader = lstrFare.Split('M');
                        if (strSegmetFareLader[0] == "5" || strSegmetFareLader[0] == "10" || strSegmetFareLader[0] == "15" || strSegmetFareLader[0] == "20" || strSegmetFareLader[0] == "25")
                        {
                            lstrFare = strSegmetFareLader[1];
                            lstrMileageRouting = strSegmetFareLader[0] + "M";
                        }
                        else if (lstrFare.Substring(0, 1) == "M" && isNumeric(strSegmetFareLader[1]))
                        {
                            lstrFare = strSegmetFareLader[1];
                            lstrMileageRouting = "M";
                        }
                    }
                    // A 3-character token is treated as a point when it is among the ticket's
                    // cities and airports. If it is not, it still counts as a point when some
                    // change segment departs from or arrives at it.
                    if (lstrFare.Length == 3)
                    {
                        string airpotCode = lstrFare;
                        string citycodeAirport = lstrAllSectorCityCodeDisArv.Find(s => s == airpotCode);
                        if (citycodeAirport == null)
                        {
                            fndTktSegment = mPNRTicket.ChangeSegments.Find(s => s.ArrivalCity == airpotCode || s.ArrivalAirport == airpotCode || s.DepartureCity == airpotCode || s.DepartureAirport == airpotCode);
                        }

                        if (citycodeAirport != null || fndTktSegment != null)
                        {
                            // Reads the token after the point. A bare Q there arms
                            // fareBreakEndSector, which changes which token supplies the amount at
                            // the next break.
                            string Q = arrFareLadder[i + 1].ToString().Trim();
                            if (Q == "Q")
                            {
                                fareBreakEndSector = true;
                            }

                            // The first recognised point only sets the origin.
                            if (lstrOriginCity == "")
                            {
                                lstrOriginCity = airpotCode;
                            }
                            else
                            {
                                if (plusVal)
                                {
                                    lstrOriginCity = airpotCode;
                                }
                                else
                                {
                                    // The point closes a pair from the current origin. The pair is
                                    // kept only if a ticket segment matches it by city or airport
                                    // at both ends.
                                    lstrDestiCity = airpotCode;
                                    OrigDestination objOrigDestination = new OrigDestination();
                                    objOrigDestination.originCity = lstrOriginCity;
                                    objOrigDestination.DestinationCity = lstrDestiCity;
                                    fndTktSegment = lstsegment.Find(s => (s.DepartureCity == lstrOriginCity || s.DepartureAirport == lstrOriginCity) && (s.ArrivalCity == lstrDestiCity || s.ArrivalAirport == lstrDestiCity));
                                    if (fndTktSegment != null)
                                    {
                                        objOrigDestination.FareBasis = fndTktSegment.FareBasis;
                                        // Sector status: U when the matched coupon is USED.
                                        // Otherwise O when a change segment has the same carrier,
                                        // flight number, airports, class, date and time, and C
                                        // when no change segment matches all of those.
                                        if (fndTktSegment.Coupon == "USED")
                                        {
                                            objOrigDestination.SectorStatus = "U";
                                        }
                                        else
                                        {
                                            fndTktSegment = mPNRTicket.ChangeSegments.Find(s => s.Flight == fndTktSegment.Flight && s.FlightNumber == fndTktSegment.FlightNumber && s.DepartureAirport == fndTktSegment.DepartureAirport && s.ArrivalAirport == fndTktSegment.ArrivalAirport && s.SegmentClass == fndTktSegment.SegmentClass && s.FlightDate == fndTktSegment.FlightDate && s.DepartureTime == fndTktSegment.DepartureTime);
                                            if (fndTktSegment != null)
                                            {
                                                objOrigDestination.SectorStatus = "O";
                                            }
                                            else
                                            {
                                                objOrigDestination.SectorStatus = "C";
                                            }
                                        }
                                        lstOriginDestination.Add(objOrigDestination);
                                    }
                                    else
                                    {
                                        // A pair that matches no ticket segment is not recorded.
                                        // Instead the ticket is flagged to search the previous
                                        // ticket, and both the returned status and the ticket
                                        // status become USEDEXCHANGE.
                                        mPNRTicket.SearchPrvTicket = "Y";
                                        tktstatus = "USEDEXCHANGE";
                                        mPNRTicket.TktStatus = "USEDEXCHANGE";
                                    }
                                    // The destination becomes the next origin, so consecutive
                                    // points chain into pairs. The tokens AAA BBB CCC give AAA-BBB
                                    // and then BBB-CCC.
                                    lstrOriginCity = lstrDestiCity;
                                }
                                // The minus flag applies to one point only and is cleared after
                                // any point that follows the origin.
                                plusVal = false;
                            }
                        }
                    }
                    // Two-letter non-numeric tokens other than IT and BT are collected as
                    // carriers, each added once and prefixed with "~". The tokens XX, YY, XX give
                    // "~XX~YY".
                    if (lstrFare.Length == 2 && !isNumeric(lstrFare) && lstrFare != "IT" && lstrFare != "BT")
                    {
                        if (!lstrAirLine.Contains(lstrFare))
                        {
                            lstrAirLine = lstrAirLine + "~" + lstrFare;
                        }
                    }
                    else if ((mPNRTicket.PaxType.ToUpper() == "INFANT" && lstrFare == "0") || (lstrFare.Length > 1 && isNumeric(lstrFare.PadRight(10).Substring(0, (lstrFare.Length - 2)))) || (lstrFare.Length == 2 && isNumeric(lstrFare)))
                    {
                        // A break is recorded only if at least one pair has been collected since
                        // the previous break, so amounts seen before any pair are ignored.
                        if (lstOriginDestination.Count > 0)
                        {
                            // A copy is stored in the break because the working list is cleared
                            // after the break is added.
                            var _list = lstOriginDestination.ToList();
                            objFareBreak = new fareBreak();
                            objFareBreak.airline = lstrAirLine;
                            // The break runs from the first pair's origin to the last pair's
                            // destination. Its country and continent come from the first segment
                            // departing from that origin, by city or airport.
                            objFareBreak.fareBreakorigin = lstOriginDestination[0].originCity;
                            objFareBreak.fareBreakDestination = lstOriginDestination[lstOriginDestination.Count - 1].DestinationCity;
                            fndTktSegment = lstsegment.Find(s => s.DepartureCity == objFareBreak.fareBreakorigin || s.DepartureAirport == objFareBreak.fareBreakorigin);
                            objFareBreak.fareBreakoriginCountry = fndTktSegment.DepartureCountry;
                            objFareBreak.fareBreakoriginContinent = fndTktSegment.DepartureContinent;
                            // The destination segment is searched by arrival city first and then
                            // by arrival airport. The segment found here also supplies the break's
                            // flight date.
                            fndTktSegment = lstsegment.Find(s => s.ArrivalCity == objFareBreak.fareBreakDestination);
                            if (fndTktSegment == null)
                            {
                                fndTktSegment = lstsegment.Find(s => s.ArrivalAirport == objFareBreak.fareBreakDestination);
                            }
                            objFareBreak.fareBreakDestinationCountry = fndTktSegment.ArrivalCountry;
                            objFareBreak.fareBreakDestinationContinent = fndTktSegment.ArrivalContinent;
                            // Up to two trailing non-numeric characters are removed. For example,
                            // "250.00XY" becomes "250.00X" and then "250.00".
                            if (!isNumeric(lstrFare))
                            {
                                lstrFare = lstrFare.Substring(0, lstrFare.Length - 1);
                            }
                            if (!isNumeric(lstrFare))
                            {
                                lstrFare = lstrFare.Substring(0, lstrFare.Length - 1);
                            }
                            // When a Q followed the last point, a numeric next token replaces this
                            // token as the amount. Either way the flag is cleared for the next
                            // break.
                            if (fareBreakEndSector)
                            {
                                string lstrNextAmount = arrFareLadder[i + 1].ToString().Trim();
                                if (isNumeric(lstrNextAmount))
                                {
                                    objFareBreak.amount = lstrNextAmount;
                                }
                                else
                                {
                                    objFareBreak.amount = lstrFare;
                                }
                                fareBreakEndSector = false;
                            }
                            else
                            {
                                objFareBreak.amount = lstrFare;
                            }
                            objFareBreak.flightDate = fndTktSegment.FlightDate;
                            objFareBreak.MileageRouting = lstrMileageRouting;
                            objFareBreak.originDestination = _list;
                            lstFareBreak.Add(objFareBreak);
                            // The pairs and carriers are reset so the next break starts empty.
                            lstOriginDestination.Clear();
                            lstrAirLine = "";
                        }
                    }
                }

                //Check for used tkt sector changed to unused
                string curTktSsector = string.Empty;
                string tktSector = string.Empty;
                // When no coupon was USED, the status becomes USED if the first fare break does
                // not start with the first ticket segment's cities. For example, "AAA"+"BBB"
                // compared with "AAA"+"CCC" gives USED.
                if (tktstatus != "USED")
                {
                    curTktSsector = lstsegment[0].DepartureCity + lstsegment[0].ArrivalCity;
                    if (lstFareBreak.Count > 0)
                    {
                        tktSector = lstFareBreak[0].originDestination[0].originCity + lstFareBreak[0].originDestination[0].DestinationCity;
                        if (curTktSsector != tktSector)
                        {
                            tktstatus = "USED";
                        }
                    }
                }
                // The key is the status: empty, USED or USEDEXCHANGE. The value holds the fare
                // breaks in ladder order.
                KeyValuePair<string, List<fareBreak>> kvp = new KeyValuePair<string, List<fareBreak>>(tktstatus, lstFareBreak);
                return kvp;
            }
            catch (Exception ex)
            {
                // The message, stack trace and inner exception are logged, and the exception is
                // then rethrown to the caller with its stack intact.
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
                throw;
            }
        }
        #endregion

        #region All Common Function
        /// <summary>
        /// Checking Numeric value
        /// </summary>
        private bool isNumeric(string value)
        {
            try
            {
                double result = 0;
                // double.TryParse parses with the current culture and returns false for empty
                // text. For example, "250." is true and "XY" is false.
                return double.TryParse(value, out result);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns true only when lstrFind first occurs at an index below lintRange. For ("ABCDEF",
        /// "CD", 3) the index is 2, which gives true. With a range of 2 the result is false, and it
        /// is also false when lstrFind is absent.
        /// </summary>
        private bool StrContainWtinRange(string lstrMain, string lstrFind, int lintRange)
        {
            try
            {
                if (lstrMain.IndexOf(lstrFind) > -1 && lstrMain.IndexOf(lstrFind) < lintRange)
                    return true;
                else
                    return false;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To Remove space between the string
        /// </summary>
        private string RemoveSpace(string lstr)
        {
            try
            {
                // One Replace pass only halves each run of spaces, so the loop repeats until no
                // double space remains. Four spaces become two and then one.
                while (lstr.IndexOf("  ") > -1)
                {
                    lstr = lstr.Replace("  ", " ");
                }
                return lstr;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// To Convert Airport Code to Cities code
        /// </summary>
        private string AirportToCityCode(string lstrAirPort)
        {
            try
            {
                // Sends the host ".CD" plus the airport and keeps only the text after the first
                // "@". A response longer than 60 characters gives the airport followed by the
                // three characters at offset 58 in brackets, as in "XYZ(ABC)". Any shorter
                // response gives the airport code alone.
                string lstrreturn = clsFP.SendCommandAndGetResult(".CD" + lstrAirPort);
                if (lstrreturn.Contains("@"))
                {
                    lstrreturn = lstrreturn.Substring(lstrreturn.IndexOf("@") + 1);
                }

                if (lstrreturn.Length > 60)
                    lstrreturn = lstrAirPort + "(" + lstrreturn.Substring(58, 3) + ")";
                else
                    lstrreturn = lstrAirPort;
                return lstrreturn;
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box and then rethrown, so the caller still sees
                // the failure.
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                throw;
            }
        }
        /// <summary>
        /// Extract Numeric Desimal value 
        /// </summary>
        private string NumericDesionly(string pstrVal)
        {
            try
            {
                string temp = "";
                // Copies characters only while they are digits or dots and stops at the first
                // other character. "250.00XY" gives "250.00", and "M250" gives an empty string.
                for (int i = 0; i < pstrVal.Length; i++)
                {
                    if ("1234567890.".IndexOf(pstrVal.Substring(i, 1)) > -1)
                        temp += pstrVal.Substring(i, 1);
                    else
                        break;
                }
                return temp;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                throw;
            }
        }
        #endregion
        private void txtFareNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The Handled flag is set from clsCommon.chkNumeric. When that returns true,
                // WinForms drops the typed character.
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }

        private void txtFop1CVV_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Uses the same numeric-key filter as the fare number box.
                e.Handled = clsCommon.chkNumeric(e);
            }
            catch
            {
                throw;
            }
        }
        private void ChkFareRule_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the fare rule window without blocking this form and passes it the current
                // fare display list.
                frmReissueFareRule frmReissueFareRule = new frmReissueFareRule(mlstFareDspl);
                frmReissueFareRule.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region Fare Quote & Manual Fare
        /// <summary>
        /// Create Itinerary FQ
        /// </summary>
        private string CreateitineraryFQ()
        {
            // Sells each change segment with status HS and then files the fare. It returns the
            // host's response on the first failure, or SUCCESS.
            string strSegresult = string.Empty;
            string strError = string.Empty;
            try
            {
                // Sends IR to the host before any segment is sold.
                clsFP.SendCommand("IR");
                StringBuilder strSeg = new StringBuilder();
                // The number of seats requested is the count of passengers who are not infants.
                int segCount = objlstPNRPax.Where(x => x.PaxType.ToUpper() != "INFANT").Count();
                string strdate = string.Empty;
                List<PNRSegment> pnrSegs = mPNRTicket.ChangeSegments.Where(x => x.SegmentStatus == "HS").ToList();
                foreach (PNRSegment pnrSeg in pnrSegs)
                {
                    // Builds the sell command: "0", carrier, flight number, class and the flight
                    // date as upper-case ddMMM, separated by two spaces. These are followed by the
                    // departure and arrival airports, then "NN" and the seat count. The builder is
                    // cleared before each segment.
                    strdate = Convert.ToDateTime(pnrSeg.FlightDate).ToString("ddMMM").ToUpper();
                    strSeg.Length = 0;
                    strSeg.Append("0");
                    strSeg.Append(pnrSeg.Flight);
                    strSeg.Append("  ");
                    strSeg.Append(pnrSeg.FlightNumber);
                    strSeg.Append("  ");
                    strSeg.Append(pnrSeg.SegmentClass);
                    strSeg.Append("  ");
                    strSeg.Append(strdate);
                    strSeg.Append("  ");
                    strSeg.Append(pnrSeg.DepartureAirport);
                    strSeg.Append(pnrSeg.ArrivalAirport);
                    strSeg.Append("NN");
                    strSeg.Append(segCount);
                    strSegresult = clsFP.SendCommandAndGetResult(strSeg.ToString());
                    // A sell counts as confirmed only if the response contains the date, a space,
                    // both airports and " HS". Otherwise the raw response is returned and the
                    // remaining segments are not sent.
                    if (!strSegresult.Contains(strdate + " " + pnrSeg.DepartureAirport + pnrSeg.ArrivalAirport + " HS"))
                    {
                        strError = strSegresult;
                        return strError;
                    }
                }

                // For a manual fare, BuildManualFare is given an empty tax list, and the last
                // filed fare number is read only when it returns true. This branch returns SUCCESS
                // either way.
                if (mFareFiled.FQCommand == "MANUALFARE")
                {
                    List<Tax> lstTax = new List<Tax>();
                    if (BuildManualFare(lstTax))
                    {
                        mLastFareFileNo = clsFP.GetLastFarefiledNo(TE);
                    }
                }
                else
                {
                    strSegresult = clsFP.SendCommandAndGetResult(mFareFiled.FQCommand);
                    // The quote is accepted when the response contains the first four characters
                    // of the command that was sent.
                    if (!strSegresult.Contains(mFareFiled.FQCommand.Substring(0, 4)))
                    {
                        strError = strSegresult;
                        return strError;
                    }
                }
                return "SUCCESS"; //Fare Quote success
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        /// <summary>
        /// To Get Fare Latter
        /// </summary>
        private string GetFareLatter()
        {
            try
            {
                string lstrFareLetter = string.Empty;
                string lstrFareVal = string.Empty;
                // FQBA must return a response containing GRAND TOTAL. Otherwise the method returns
                // an empty ladder and sends no further command.
                string lstrFareLadder = clsFP.SendCommandAndGetResult("FQBA");
                if (!lstrFareLadder.Contains("GRAND TOTAL"))
                {
                    return "";
                }
                else
                {
                    lstrFareLadder = clsFP.SendCommandAndGetResult("F*Q");
                    // The F*Q response is split on "@". The first and last pieces are skipped, and
                    // the pieces in between are joined, each with a leading space, until one
                    // starts with FARE.
                    string[] strArr1 = lstrFareLadder.Split(new string[] { "@" }, StringSplitOptions.None);

                    for (int i = 1; i < strArr1.Length - 1; i++)
                    {
                        lstrFareVal = strArr1[i].Trim();
                        if (lstrFareVal.Substring(0, 4) != "FARE")
                        {
                            lstrFareLetter = lstrFareLetter + " " + lstrFareVal;
                        }
                        else
                        {
                            break;
                        }
                    }
                    return lstrFareLetter;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                throw;
            }
        }
        /// <summary>
        /// To Get Sector for Fare Quote
        /// </summary>
        private List<FareDspl> GetSegForFareQuote()
        {
            // Builds the fare quote sector list from the first ticket. Each sector gets departure,
            // arrival, a two-character airline taken from the end of the sector record, and a type
            // of O or R.
            List<FareDspl> mlstFareD = new List<FareDspl>();
            try
            {
                string lstrRetSector = string.Empty;
                string lstrFareVal = string.Empty;
                string lstrOriginLocAiport = string.Empty;
                string lstrDestiLocAiport = string.Empty;
                string lstrOriginLocLoc = "";
                string lstrLojLoc = "";
                string lstrPreAmount = "";
                string lstrOriginLocCity = "";
                string lstrAirLine = "";
                string lstrFareLadder = string.Empty;
                string lstrSegInfo = lstPNRTicket[0].Segment;
                string[] SegmentArr = lstrSegInfo.Split(new string[] { "\n" }, StringSplitOptions.None);

                string lstrAllAirlineCodes = "";
                string lstrAllAirCityCode = "";
                string lstrAllAirCitySec = "";

                List<PNRSegment> lstPnrSeg = lstPNRTicket[0].PNRSegmentList;
                for (int i = 0; i < lstPnrSeg.Count; i++)
                {
                    // These are "~"-joined strings of segment numbers, departure airports and
                    // arrival airports. They are searched with IndexOf to mark which ladder points
                    // are real departure or arrival airports.
                    lstrAllAirlineCodes = lstrAllAirlineCodes + "~" + Convert.ToString(lstPnrSeg[i].SegmentNumber) + "#";
                    lstrAllAirCityCode = lstrAllAirCityCode + "~" + lstPnrSeg[i].DepartureAirport;
                    lstrAllAirCitySec = lstrAllAirCitySec + "~" + lstPnrSeg[i].ArrivalAirport;
                }

                lstrFareLadder = lstPNRTicket[0].FareLadder;
                lstrFareLadder = RemoveSpace(lstrFareLadder);
                // The ladder that is parsed comes from GetFareLatter. When that returns empty, the
                // split gives one blank token, no sector is built, and an empty list is returned.
                lstrFareLadder = GetFareLatter();
                string[] arrFareLadder = lstrFareLadder.Trim().Split(' ');
                // Each non-blank line of the segment text supplies the airport at offset 6 as the
                // origin and at offset 10 as the destination. Each one is mapped to "XYZ" or
                // "XYZ(ABC)", so later IndexOf checks match either the airport or its city code.
                for (int i = 0; i < SegmentArr.Length; i++)
                {
                    lstrFareVal = SegmentArr[i].ToString().Trim();
                    if (lstrFareVal.Trim() == "")
                    {
                    }
                    else
                    {
                        lstrOriginLocAiport = lstrOriginLocAiport + "~" + AirportToCityCode(lstrFareVal.Substring(6, 3));
                        lstrDestiLocAiport = lstrDestiLocAiport + "~" + AirportToCityCode(lstrFareVal.Substring(10, 3));
                    }
                }
                // With no usable segment lines, the origin and destination strings stay empty, and
                // an empty list is returned.
                if (lstrOriginLocAiport.Length < 3 || lstrDestiLocAiport.Length < 3)
                {
                    return mlstFareD;
                }
                lstrOriginLocAiport = lstrOriginLocAiport.Substring(1);
                lstrDestiLocAiport = lstrDestiLocAiport.Substring(1);
                string lstrFQEndFareVal = string.Empty;
                // Walks the ladder tokens until one contains END. It builds records of the form
                // "~origin^destination/amount$flags*points#carrier", and each completed record
                // makes the destination the new origin.
                for (int i = 0; i < arrFareLadder.Length; i++)
                {
                    lstrFareVal = arrFareLadder[i].ToString().Trim();
                    if (lstrFareVal.Trim() == "")
                    {
                    }
                    else
                    {
                        if (lstrFareVal.IndexOf("END") > -1)
                        {
                            break;
                        }
                        // The first 2-character token after an origin is kept as the carrier. It
                        // ends up as the last two characters of the record, which become the
                        // sector's Airline.
                        if (lstrFareVal.Length == 2 && lstrOriginLocLoc != "" && lstrFQEndFareVal == "")
                        {
                            lstrFQEndFareVal = lstrFareVal.Substring(lstrFareVal.Length - 2, 2);
                        }
                        else if (lstrFareVal.Length >= 3)
                        {
                            // The first token whose last three characters are a known origin
                            // becomes the origin. Flag "1" is set when the whole token is found
                            // among the departure airports.
                            if (lstrOriginLocAiport.IndexOf(lstrFareVal.Substring(lstrFareVal.Length - 3, 3)) > -1 && lstrOriginLocLoc == "")
                            {
                                lstrOriginLocLoc = lstrFareVal.Substring(lstrFareVal.Length - 3, 3);
                                if (lstrAllAirCityCode.IndexOf(lstrFareVal) > -1) lstrOriginLocCity = "1";
                            }
                            else if ("1234567890".IndexOf(lstrFareVal.Substring(0, 1)) > -1 && lstrLojLoc != "")
                            {
                                if (lstrFareVal.IndexOf("M") > -1)
                                {
                                    if (lstrFareVal.IndexOf(".") < 0)
                                    {
                                        lstrFareVal = lstrFareVal.Substring(lstrFareVal.IndexOf("M"));
                                    }
                                }
                                lstrPreAmount = NumericDesionly(lstrFareVal);
                                lstrRetSector = lstrRetSector + "~" + lstrOriginLocLoc + "^" + lstrLojLoc + "/" + lstrPreAmount + "$" + lstrOriginLocCity + "*" + lstrAirLine + "#" + lstrFQEndFareVal;
                                lstrOriginLocLoc = lstrLojLoc;
                                lstrFQEndFareVal = "";
                                if (lstrAllAirCityCode.IndexOf(lstrOriginLocLoc) > -1) lstrOriginLocCity = "1";
                                else lstrOriginLocCity = "";
                                lstrLojLoc = "";
                                lstrAirLine = "";
                                lstrPreAmount = "";
                                lstrFQEndFareVal = "";
                            }
                            else if ("1234567890".IndexOf(lstrFareVal.Substring(1, 1)) > -1)
                            {
                                if (lstrFareVal.Substring(0, 1) == "Q")
                                    continue;
                                if (lstrFareVal.IndexOf("M") > -1 && lstrLojLoc != "")
                                {
                                    lstrFareVal = lstrFareVal.Substring(lstrFareVal.IndexOf("M"));
                                    lstrPreAmount = NumericDesionly(lstrFareVal);
                                    lstrRetSector = lstrRetSector + "~" + lstrOriginLocLoc + "^" + lstrLojLoc + "/" + lstrPreAmount + "$" + lstrOriginLocCity + "*" + lstrAirLine + "#" + lstrFQEndFareVal;
                                    lstrOriginLocLoc = lstrLojLoc;
                                    if (lstrAllAirCityCode.IndexOf(lstrOriginLocLoc) > -1) lstrOriginLocCity = "1";
                                    else lstrOriginLocCity = "";
                                    lstrLojLoc = "";
                                    lstrAirLine = "";
                                    lstrPreAmount = "";
                                    lstrFQEndFareVal = "";
                                }
                            }
                            else if (lstrFareVal == "M")
                            {
                                lstrFareVal = arrFareLadder[i + 1].ToString().Trim();
                                if (lstrDestiLocAiport.IndexOf(lstrFareVal.Substring(lstrFareVal.Length - 3, 3)) > -1 || lstrOriginLocAiport.IndexOf(lstrFareVal.Substring(lstrFareVal.Length - 3, 3)) > -1)
                                {
                                    lstrFareVal = lstrFareVal.Substring(6);
                                    lstrPreAmount = NumericDesionly(lstrFareVal);
                                    lstrRetSector = lstrRetSector + "~" + lstrOriginLocLoc + "^" + lstrLojLoc + "/" + lstrPreAmount + "$" + lstrOriginLocCity + "*" + lstrAirLine + "#" + lstrFQEndFareVal;
                                    lstrOriginLocLoc = lstrLojLoc;
                                    if (lstrAllAirCityCode.IndexOf(lstrOriginLocLoc) > -1) lstrOriginLocCity = "1";
                                    else lstrOriginLocCity = "";
                                    lstrLojLoc = "";
                                    lstrAirLine = "";
                                    lstrPreAmount = "";
                                    lstrFQEndFareVal = "";
                                    i++;
                                }
                            }
                            else if (lstrDestiLocAiport.IndexOf(lstrFareVal) > -1 && lstrFareVal.Length == 3 && clsCommon.IsAlpha(lstrFareVal) && lstrLojLoc == "")
                            {
                                if (lstrFareVal != lstrOriginLocLoc)
                                {
                                    lstrLojLoc = lstrFareVal.Substring(lstrFareVal.Length - 3, 3);
                                    if (lstrAllAirCitySec.IndexOf(lstrLojLoc) > -1) lstrOriginLocCity = lstrOriginLocCity + "9";
                                }
                            }
                            else if (lstrDestiLocAiport.IndexOf(lstrFareVal.Substring(lstrFareVal.Length - 3, 3)) > -1 && lstrLojLoc == "")
                            {
                                if (lstrFareVal != lstrOriginLocLoc)
                                {
                                    lstrAirLine = lstrAirLine + "#" + lstrFareVal.Substring(lstrFareVal.Length - 3, 3);
                                    if (lstrAllAirCitySec.IndexOf(lstrFareVal.Substring(lstrFareVal.Length - 3, 3)) > -1 && lstrAllAirCityCode.IndexOf(lstrFareVal.Substring(lstrFareVal.Length - 3, 3)) > -1) lstrOriginLocCity = lstrOriginLocCity + "2";
                                }
                            }
                        }
                    }
                }
                FareDspl mlstFareDspls;
                if (lstrRetSector == "")
                {
                    return mlstFareD;
                }
                // The leading "~" is dropped before splitting. Departure is read at offset 0 and
                // arrival at offset 4, following the "AAA^BBB" layout of each record.
                string[] lstrRetSectorArray = lstrRetSector.Substring(1).Split('~');
                for (int i = 0; i < lstrRetSectorArray.Length; i++)
                {
                    lstrFareVal = lstrRetSectorArray[i].ToString().Trim();
                    mlstFareDspls = new FareDspl();
                    mlstFareDspls.Departure = lstrFareVal.Substring(0, 3);
                    mlstFareDspls.Arrival = lstrFareVal.Substring(4, 3);
                    mlstFareDspls.Airline = lstrFareVal.Substring(lstrFareVal.Length - 2);
                    // A sector is R when an earlier sector has its ends reversed, and O otherwise.
                    // For AAA-BBB followed by BBB-AAA, the second sector is R.
                    List<FareDspl> lstFareD = mlstFareD.FindAll(fareDspl => fareDspl.Arrival == mlstFareDspls.Departure && fareDspl.Departure == mlstFareDspls.Arrival);
                    if (lstFareD.Count == 0)
                    {
                        mlstFareDspls.CmdType = "O";
                    }
                    else
                    {
                        mlstFareDspls.CmdType = "R";
                    }
                    // The last sector is also R when it arrives where the first sector departed.
                    // For AAA-BBB, BBB-CCC and CCC-AAA, the last sector is R.
                    if (i == lstrRetSectorArray.Length - 1)
                    {
                        if (lstrRetSectorArray[0].Substring(0, 3) == mlstFareDspls.Arrival)
                        {
                            mlstFareDspls.CmdType = "R";
                        }
                    }
                    mlstFareD.Add(mlstFareDspls);
                }
                return mlstFareD;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                throw;
            }
        }
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// To send the first selected Fare Quote Sector to the host
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendFQ_Click(object sender, EventArgs e)
        {
            try
            {
                bool blnchk = false;
                string lstrsectordown = string.Empty;
                string strTemp;
                // Only the first row with its Select cell checked is used. The text in its second
                // column is sent to the host as a command, so any later checked rows are ignored.
                foreach (DataGridViewRow rw in grdFBFare.Rows)
                {
                    if (Convert.ToBoolean(rw.Cells[Convert.ToInt16(clsCommon.EnmFareGrd.Select)].Value) == true)
                    {
                        lstrsectordown = Convert.ToString(rw.Cells[1].Value);
                        blnchk = true;
                        break;
                    }
                }
                // With no checked row, the user is prompted and nothing is sent.
                if (blnchk == false)
                {
                    MessageBox.Show("Please Select Sector/s", constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    strTemp = clsFP.SendCommandAndGetResult(lstrsectordown);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void rdoTax_Click(object sender, EventArgs e)
        {
            try
            {
                double dblChgfee = 0;
                // With no tax codes loaded, the combo becomes a simple editable box. With codes
                // loaded, it becomes a fixed drop-down list.
                if (cmbChangeFeeTaxCode.Items.Count == 0)
                {
                    cmbChangeFeeTaxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
                }
                else
                {
                    cmbChangeFeeTaxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

                }
                cmbChangeFeeTaxCode.Enabled = true;
                mChgFee.ChangeFeeType = "TAX";
                lblChgFeeMode.Text = "Change Fee will be collected as tax";
                lblChangFeeTaxCode.Visible = true;
                cmbChangeFeeTaxCode.Visible = true;
                int Taxcode = Convert.ToInt16(clsCommon.TaxFare.New);
                int Noshowrow = Convert.ToInt16(clsCommon.TaxFarerow.NoShow);
                // Tax mode lets the user type a new no-show value in the grid, which EMD mode
                // blocks.
                grdTaxFare.Rows[Noshowrow].Cells[Taxcode].ReadOnly = false;
                int Difference = Convert.ToInt16(clsCommon.TaxFare.Difference);
                // While the new no-show cell is empty, the total row's difference is the change
                // fee plus the no-show difference, for example 100 + 50 = 150. Once a value is
                // entered there, the total copies the change fee difference alone. A no-show value
                // that cannot be converted throws, and the message box below reports it.
                if (Convert.ToString(grdTaxFare.Rows[Noshowrow].Cells[Taxcode].Value) == "")
                {
                    double.TryParse(Convert.ToString(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Difference].Value), out dblChgfee);
                    grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Difference].Value = dblChgfee + Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[Difference].Value);
                }
                else
                {
                    grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Difference].Value = grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Difference].Value;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void rdoEMD_Click(object sender, EventArgs e)
        {
            try
            {
                cmbChangeFeeTaxCode.Enabled = false;
                mChgFee.ChangeFeeType = "EMD";
                lblChgFeeMode.Text = "Change Fee will be collected as EMD";
                lblChangFeeTaxCode.Visible = false;
                cmbChangeFeeTaxCode.Visible = false;
                int Taxcode = Convert.ToInt16(clsCommon.TaxFare.New);
                int Noshowrow = Convert.ToInt16(clsCommon.TaxFarerow.NoShow);
                // EMD mode clears and locks the new no-show cell. The total row's difference is
                // then the change fee difference plus the no-show difference, for example 100 + 50
                // = 150.
                grdTaxFare.Rows[Noshowrow].Cells[Taxcode].Value = "";
                grdTaxFare.Rows[Noshowrow].Cells[Taxcode].ReadOnly = true;
                int Difference = Convert.ToInt16(clsCommon.TaxFare.Difference);
                grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.TotalCFNS)].Cells[Difference].Value = Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.ChangeFee)].Cells[Difference].Value) + Convert.ToDouble(grdTaxFare.Rows[Convert.ToInt16(clsCommon.TaxFarerow.NoShow)].Cells[Difference].Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
