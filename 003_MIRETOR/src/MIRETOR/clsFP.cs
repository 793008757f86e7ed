/*
 * Drives a host terminal session through HostAccess's TerminalEmulationClass. Commands go out
 * through MakeEntry wrapped in <FORMAT> tags, and each reply is read from ResponseXML, where every
 * LINE element holds one display line. The SendCommandAndGetResult family sends an entry, retries
 * when the line reports busy, polls until LINE elements arrive, answers a ")" continuation marker
 * with "MR", and flattens the lines into one string, mostly joined by '@'. Most other methods
 * build on that: they issue one display or update entry, split the text on '@' and copy
 * fixed-column fields into itinerary, passenger, ticket, filed-fare, tax and seat objects. Date
 * helpers turn day-month text such as "15JAN" into full dates, and FPCommandLog appends each
 * command to a log file before it is sent. Shared settings come from clsCommon globals and from
 * the static mAppName captured when the class is first used.
 */
using HostAccess;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace MIRETOR
{
    /// <summary>
    /// All members are static except GetCountry, GetCity and GetSignOnAndCity, which are instance
    /// methods. The constructor is empty, so callers create an instance only to reach those three
    /// methods.
    /// </summary>
    public class clsFP
    {
        public clsFP()
        {
        }
        #region Encryption Decryption
        /// <summary>
        /// A null or empty input does not throw; it returns a fixed prompt text instead of an
        /// encoded value. Any other input goes through Encrypt, a character-position permutation
        /// that Decrypt undoes. The returned string has the same length as the input.
        /// </summary>
        internal static string Encryption(string word)
        {
            try
            {
                string str = string.Empty;
                if (!string.IsNullOrEmpty(word))
                {
                    str = Encrypt(word);
                }
                else
                {
                    str = "Please provide Data for Encryption";
                }
                return str;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Mirror of Encryption: a null or empty input yields a fixed prompt text, and anything
        /// else is passed to Decrypt. Decrypt only reverses strings that were produced by Encrypt
        /// from text of the same length.
        /// </summary>
        internal static string Decryption(string word)
        {
            try
            {
                string str = string.Empty;
                if (!string.IsNullOrEmpty(word))
                {
                    str = Decrypt(word);
                }
                else
                {
                    str = "Please provide Data for Decryption";
                }
                return str;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Permutes characters in place and never changes them, so the output has the input's
        /// length and character set. Worked example for "ABCD" (length 4): i=0 swaps 0 and 3 to
        /// give "DBCA", i=1 swaps 1 and 3 to give "DACB", i=2 swaps 2 and 0 to give "CADB", and i=3
        /// swaps 3 and 0 to give "BADC". The copy into chrArray is needed because .NET strings are
        /// immutable.
        /// </summary>
        private static string Encrypt(string word)
        {
            try
            {
                string str = string.Empty;
                if (!string.IsNullOrEmpty(word))
                {
                    char[] chrArray = new char[word.Length];
                    for (int i = 0; i <= (word.Length - 1); i++)
                    {
                        chrArray[i] = word[i];
                    }
                    for (int i = 0; i <= (word.Length - 1); i++)
                    {
                        // The partner index is (length + i + 2) / 2 with integer division, wrapped
                        // once by subtracting length. Because i is below length, the raw value is
                        // at most length + 0, so one subtraction always lands inside 0..length-1.
                        // Example: length 4 and i=2 give 8/2 = 4, which wraps to 0.
                        int num2 = (word.Length + i + 2) / 2;
                        if (num2 >= word.Length)
                        {
                            num2 -= word.Length;
                        }
                        // A three-step swap through ch. A swap is its own inverse, which is what
                        // lets Decrypt undo the sequence by replaying the same swaps in reverse
                        // order.
                        char ch = chrArray[i];
                        chrArray[i] = chrArray[num2];
                        chrArray[num2] = ch;
                    }
                    for (int i = 0; i <= (word.Length - 1); i++)
                    {
                        str = str + chrArray[i].ToString();
                    }
                }

                return str;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Undoes Encrypt by running the same index-pair swaps from the last index down to 0.
        /// Tracing "BADC": i=3 swaps 3 and 0 to give "CADB", i=2 swaps 2 and 0 to give "DACB", i=1
        /// swaps 1 and 3 to give "DBCA", and i=0 swaps 0 and 3 to give "ABCD". If the formula on
        /// the next lines changes, Encrypt must change with it.
        /// </summary>
        private static string Decrypt(string jWord)
        {
            try
            {
                string str = string.Empty;
                if (!string.IsNullOrEmpty(jWord))
                {
                    char[] chrArray = new char[jWord.Length];
                    for (int i = 0; i < jWord.Length; i++)
                    {
                        chrArray[i] = jWord[i];
                    }
                    for (int i = jWord.Length - 1; i >= 0; i--)
                    {
                        // Must stay identical to the partner formula in Encrypt; only the loop
                        // direction differs between the two methods.
                        int num2 = (jWord.Length + i + 2) / 2;
                        if (num2 >= jWord.Length)
                        {
                            num2 -= jWord.Length;
                        }
                        char ch = chrArray[i];
                        chrArray[i] = chrArray[num2];
                        chrArray[num2] = ch;
                    }
                    for (int i = 0; i <= (jWord.Length - 1); i++)
                    {
                        str = str + chrArray[i].ToString();
                    }
                }

                return str;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Send Command
        /// <summary>
        /// A fire-and-forget entry: it logs the command, sends it, and never reads the reply. It
        /// returns false for exactly "" or when MakeEntry throws. A whitespace-only command returns
        /// true without sending anything. The session is closed in finally on every path, including
        /// the early return.
        /// </summary>
        internal static bool SendCommand(string command)
        {
            // Logging happens before the empty check, so an empty command is still written to the
            // command log.
            FPCommandLog(command);
            TerminalEmulationClass TE = new TerminalEmulationClass();

            try
            {
                if (command == "") return false;
                if (command.Trim() != "")
                {
                    // Only one leading '+' is removed. Text such as "++ER" is sent as "+ER".
                    if (command.Substring(0, 1) == "+")
                    {
                        command = command.Substring(1);
                    }
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Close runs after each send because every call opens its own
                // TerminalEmulationClass.
                TE.Close();
                TE = null;
            }
        }
        /// <summary>
        /// Checks whether the session is already working in the requested PCC. It returns "SIGN IN"
        /// when GetPCC reports no sign-on and "PROCEED" when the PCCs already match. Otherwise it
        /// sends "SEM/&lt;pcc&gt;/AG" and returns that reply '@'-joined, leaving the caller to
        /// decide whether the switch worked. GetPCC opens a separate session of its own.
        /// </summary>
        internal static string EmulatePCC(string emulationPCC)
        {
            try
            {
                string pcc = GetPCC();
                string result = string.Empty;
                // GetPCC returns the raw first line when it is "SIGN IN", so a Contains test is
                // enough here.
                if (pcc.Contains("SIGN IN"))
                {
                    return "SIGN IN";
                }
                if (pcc != emulationPCC)
                {
                    result = SendCommandAndGetResult("SEM/" + emulationPCC + "/AG");
                    return result;
                }
                return "PROCEED";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends *FOP and removes the "FOP -" label and every '@' separator, so a reply spread over
        /// several lines is joined without spaces. The result is empty when the label is missing.
        /// </summary>
        internal static string GetFop()
        {
            try
            {
                string FOP = string.Empty;
                string fopResult = SendCommandAndGetResult("*FOP");
                if (fopResult.Contains("FOP -"))
                {
                    FOP = fopResult.Replace("FOP -", "").Replace("@", "");
                }
                return FOP;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the first line of a QCA reply and cuts the PCC out of it. Unlike
        /// SendCommandAndGetResult, it reads ResponseXML once, with no polling and no paging. If
        /// the reply has no LINE element, xmlNode[0] is null and the FirstChild access throws, and
        /// the catch rethrows that error.
        /// </summary>
        internal static string GetPCC()
        {
            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            string strLine = "";

            try
            {
                TE.MakeEntry("<FORMAT>QCA</FORMAT>");
                xmlDoc.LoadXml(TE.ResponseXML);
                FPCommandLog("QCA " + TE.ResponseXML);
                xmlNode = xmlDoc.GetElementsByTagName("LINE");
                strLine = xmlNode[0].FirstChild.InnerText.Trim();

                // "SIGN IN" is returned unchanged; EmulatePCC tests for it.
                if (strLine == "SIGN IN")
                {
                }
                else
                {
                    if (strLine.Length > 0)
                        strLine = strLine.Substring(6, strLine.IndexOf(" ", 7) - 6).Trim();
                }
                return strLine;
            }
            catch
            {
                throw;
            }
            finally
            {
                TE = null;
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Finds the PNR segment number of the SVC line that matches this carrier, the fee amount
        /// and today's date. Only PlattingCarrier and chgfee.ChangeFeeAmt take part in the match.
        /// The parsing opens new sessions through SendCommandAndGetResult rather than using the TE
        /// passed in.
        /// </summary>
        internal static string GetSVCSegmentNo(ChangeFee chgfee, string paxNO, string PlattingCarrier, TerminalEmulationClass TE)
        {
            string strIT = string.Empty;
            string[] strArrIT;
            string strSegment = string.Empty;
            string strSVCLine = string.Empty;
            string segNumber = string.Empty;

            strIT = SendCommandAndGetResult("*IT");
            // SendCommandAndGetResult ends every line with '@', so the last element of the split
            // is always empty. Looping to Length - 1 skips that element.
            strArrIT = strIT.Split('@');
            List<string> lstSegment = new List<string>();
            for (int i = 0; i < strArrIT.Length - 1; i++)
            {
                strSegment = strArrIT[i];
                if (strSegment == "NO ITINERARY") break;

                // One Replace halves runs of spaces but does not collapse them fully. Splitting
                // can therefore still yield empty tokens, and a leading space gives an empty first
                // token, which is handled next. Example: " 3. SVC ..." splits to "", "3.", "SVC",
                // ..., and segNumber becomes "3".
                strSegment = strSegment.Replace("  ", " ");
                string[] strSegRemarks = strSegment.Split(' ');

                if (strSegRemarks[0] == "")
                {
                    segNumber = strSegRemarks[1].Replace(".", "");
                }
                else
                {
                    segNumber = strSegRemarks[0].Replace(".", "");
                }
                // A line opens a new segment entry when its number token is numeric and the line
                // has more than three tokens. Any other line is appended, trimmed, to the previous
                // entry. The first line of the display must open a segment; a continuation line
                // with nothing before it would index -1 and throw.
                if (IsNumaric(segNumber) && strSegRemarks.Length > 3)
                {
                    lstSegment.Add(strSegment);
                }
                else
                {
                    lstSegment[lstSegment.Count - 1] += strSegment.Trim();
                }
            }

            for (int i = 0; i < lstSegment.Count; i++)
            {
                strSegment = lstSegment[i];
                // All four substrings must appear. Today's date is formatted as ddMMM in the
                // current culture and upper-cased. The loop has no break, so when several entries
                // match, the last one wins.
                if (strSegment.Contains("SVC") && strSegment.Contains(PlattingCarrier) && strSegment.Contains(chgfee.ChangeFeeAmt) && strSegment.Contains((DateTime.Now).ToString("ddMMM").ToUpper()))
                {
                    // The segment number is taken as the first two characters, trimmed. Example: "
                    // 3. SVC..." gives "3" and "12. SVC..." gives "12".
                    strSVCLine = strSegment.Substring(0, 2).Trim();
                }

            }
            return strSVCLine;
        }
        /// <summary>
        /// Same display parsing as GetSVCSegmentNo, but the match looks for a TUR line carrying the
        /// transaction-fee text, "DEL", and the given date in upper-case ddMMM. The last match
        /// wins, and "" means no line matched.
        /// </summary>
        internal static string GetTURSegmentNo(DateTime SegmentDate)
        {
            try
            {
                string strIT = string.Empty;
                string strTURSegment = string.Empty;
                string[] strArrIT;
                string strSegment = string.Empty;
                string segNumber = string.Empty;

                strIT = SendCommandAndGetResult("*IT");
                strArrIT = strIT.Split('@');
                List<string> lstSegment = new List<string>();
                // As in GetSVCSegmentNo, stopping at Length - 1 skips the empty element left by
                // the trailing '@'. "NO ITINERARY" ends the scan at once.
                for (int i = 0; i < strArrIT.Length - 1; i++)
                {
                    strSegment = strArrIT[i];
                    if (strSegment == "NO ITINERARY") break;

                    strSegment = strSegment.Replace("  ", " ");
                    string[] strSegRemarks = strSegment.Split(' ');

                    if (strSegRemarks[0] == "")
                    {
                        segNumber = strSegRemarks[1].Replace(".", "");
                    }
                    else
                    {
                        segNumber = strSegRemarks[0].Replace(".", "");
                    }
                    // Numeric number token plus more than three tokens starts a new entry;
                    // anything else is a continuation of the entry above.
                    if (IsNumaric(segNumber) && strSegRemarks.Length > 3)
                    {
                        lstSegment.Add(strSegment);
                    }
                    else
                    {
                        lstSegment[lstSegment.Count - 1] += strSegment.Trim();
                    }
                }

                for (int i = 0; i < lstSegment.Count; i++)
                {
                    strSegment = lstSegment[i];
                    // This pattern must stay in step with the text that CreateTURLine writes, or
                    // GetTURSegmentNo will never find the segment it just created.
                    if (strSegment.Contains("TUR") && strSegment.Contains("-TRANSACTION FEE AIR") && strSegment.Contains("DEL") && strSegment.Contains(SegmentDate.ToString("ddMMM").ToUpper()))
                    {
                        strTURSegment = strSegment.Substring(0, 2).Trim();
                    }
                }
                return strTURSegment;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Books a TUR segment dated SegmentDate. On success it ends the transaction; on failure it
        /// shows the host reply and returns false. Callers look the segment up afterwards by the
        /// same date through GetTURSegmentNo.
        /// </summary>
        private static bool CreateTURLine(DateTime SegmentDate)
        {

            try
            {
                // The date is written as ddMMM in the current culture and is not upper-cased here.
                // GetTURSegmentNo compares against the upper-cased form, which relies on the host
                // echoing the month in capitals.
                string strTUR = "0TURZZAK1DEL" + SegmentDate.ToString("ddMMM") + "-TRANSACTION FEE AIR";
                string strIT = SendCommandAndGetResult(strTUR);
                // Success is judged only by the reply containing "TUR".
                if (strIT.Contains("TUR"))
                {
                    // The signature entry is the application name, then Encryption of the current
                    // time as ddMMMyyyyHHmmss (15 characters rearranged by Encrypt), then "+ER".
                    // After it, two plain "ER" entries are sent through SendCommand, whose replies
                    // are not read.
                    string strErrorValue = clsCommon.ApplicationName(mAppName) + Encryption(DateAndTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";//Remember who is running application to update GDS
                    SendCommand(strErrorValue);
                    SendCommand("ER");
                    SendCommand("ER");
                    return true;
                }
                else
                {
                    // '@' separators are removed rather than turned into line breaks, so a
                    // multi-line reply shows as one run of text.
                    MessageBox.Show(strIT.Replace("@", ""), "TUR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Creates the TUR segment and then returns the remark entries that point at it. The caller
        /// still has to send those entries, for example through UpdateRemarks. An empty list means
        /// the segment could not be created or that bf was empty.
        /// </summary>
        internal static List<string> CreateTURSegmentRemarks(DateTime SegmentDate, string paymentTypeDetail, string bf, string ticketingPCC, string ETSReferences, string galileoPNR)
        {
            try
            {
                List<string> lstTURRemarks = new List<string>();
                // The segment is normally dated 15 days after SegmentDate. If that date is more
                // than 330 days from now, SegmentDate itself is used. Example: a segment 320 days
                // ahead plus 15 gives about 335 days, which is over 330, so the segment date is
                // kept.
                DateTime EventualLatestDate = SegmentDate.AddDays(15);

                double dvarx = (EventualLatestDate - DateTime.Now).TotalDays;

                if (dvarx > 330)
                {
                    EventualLatestDate = SegmentDate;
                }
                if (CreateTURLine(EventualLatestDate))
                {
                    // The same EventualLatestDate is used to create and to look up the segment, so
                    // both use the same ddMMM text.
                    string turSegment = GetTURSegmentNo(EventualLatestDate);
                    lstTURRemarks = CreateTURREmarks(turSegment, paymentTypeDetail, bf, ticketingPCC, ETSReferences, galileoPNR);
                }

                return lstTURRemarks;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds four remark entries when bf is non-empty and none when it is empty. The RF value
        /// is ETSReferences when given and otherwise the PNR argument. The third entry uses
        /// "/CP100" when paymentTypeDetail contains "INV" and "/C$100" otherwise. turSegmentNo is
        /// inserted after "/S" as returned by GetTURSegmentNo, so an empty number yields "/S/".
        /// </summary>
        private static List<string> CreateTURREmarks(string turSegmentNo, string paymentTypeDetail, string bf, string ticketingPCC, string ETSReferences, string galileoPNR)
        {
            try
            {
                List<string> lstTURRemarks = new List<string>();
                if (bf != "" && ETSReferences != "")
                {
                    lstTURRemarks.Add("NP.HJ*IN-XX1*TT-LAND");
                    lstTURRemarks.Add("NP.HJ*IN-XX1-" + paymentTypeDetail);
                    // Contains is used, so any payment detail with "INV" anywhere in it takes the
                    // first form.
                    if (paymentTypeDetail.Contains("INV"))
                    {
                        lstTURRemarks.Add("NP.HJ*IN-XX1*P1/S" + turSegmentNo + "/VN-48711/BF" + bf + "/CP100/PTF/STTFE/RF" + ETSReferences);
                    }
                    else
                    {
                        lstTURRemarks.Add("NP.HJ*IN-XX1*P1/S" + turSegmentNo + "/VN-48711/BF" + bf + "/C$100/PTF/STTFE/RF" + ETSReferences);
                    }
                    lstTURRemarks.Add("NP.HJ*IN-XX1*TICKETING OFFICE : " + ticketingPCC);
                }
                else if (bf != "" && ETSReferences == "")
                {
                    lstTURRemarks.Add("NP.HJ*IN-XX1*TT-LAND");
                    lstTURRemarks.Add("NP.HJ*IN-XX1-" + paymentTypeDetail);
                    if (paymentTypeDetail.Contains("INV"))
                    {
                        lstTURRemarks.Add("NP.HJ*IN-XX1*P1/S" + turSegmentNo + "/VN-48711/BF" + bf + "/CP100/PTF/STTFE/RF" + galileoPNR);
                    }
                    else
                    {
                        lstTURRemarks.Add("NP.HJ*IN-XX1*P1/S" + turSegmentNo + "/VN-48711/BF" + bf + "/C$100/PTF/STTFE/RF" + galileoPNR);
                    }
                    lstTURRemarks.Add("NP.HJ*IN-XX1*TICKETING OFFICE : " + ticketingPCC);

                }
                return lstTURRemarks;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Books an SVC segment from the pieces given and ends the transaction the same way
        /// CreateTURLine does. When strAddoffPoint is non-empty, it is inserted between the
        /// departure city and the date. Example layout: "0SVC" + airline + "EK1" + city + [point] +
        /// date + "-N" + pax + "/" + RFIC + "/" + RFISC + "/" + description + "/" + fee.
        /// </summary>
        internal static bool CreateSVC(string strAirlineCode, string strDepatureCity, string strPaxNo,
                                       string strRFIC, string strRFISC, string strDesc, string strFee, string strAddoffPoint, string date)
        {
            try
            {
                string strSVC = string.Empty;
                if (!string.IsNullOrEmpty(strAddoffPoint))
                {
                    strSVC = "0SVC" + strAirlineCode + "EK1" + strDepatureCity + strAddoffPoint + date + "-N" + strPaxNo + "/" + strRFIC + "/" + strRFISC + "/" + strDesc + "/" + strFee;
                }
                else
                {
                    strSVC = "0SVC" + strAirlineCode + "EK1" + strDepatureCity + date + "-N" + strPaxNo + "/" + strRFIC + "/" + strRFISC + "/" + strDesc + "/" + strFee;
                }

                string strIT = SendCommandAndGetResult(strSVC);
                // Success means only that the reply mentions "SVC"; the same signature entry and
                // two "ER" entries then follow.
                if (strIT.Contains("SVC"))
                {
                    string strErrorValue = clsCommon.ApplicationName(mAppName) + Encryption(DateAndTime.Now.ToString("ddMMMyyyyHHmmss")) + "+ER";//Remember who is running application to update GDS
                    SendCommand(strErrorValue);
                    SendCommand("ER");
                    SendCommand("ER");
                    return true;
                }
                else
                {
                    // The failure reply is shown with '@' removed, under the "EMD" caption.
                    MessageBox.Show(strIT.Replace("@", ""), "EMD", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

            }
            catch
            {
                throw;
            }

        }
        /// <summary>
        /// Builds the EMDI entry for one SVC segment, shows the host reply, and returns true only
        /// if the reply contains "EMD GENERATED". Optional parts are added only when non-empty, in
        /// this order: /Z commission, FOP, /ER endorsement, /IC, then taxes. strFop is appended
        /// with no separator of its own, so the caller's value must carry whatever prefix the entry
        /// needs.
        /// </summary>
        internal static bool CreateEMD(string strSVCSegNO, string strCommision, string strIC, string strTax1, string strTax2, string strTax3, string strFop, string strEndoresement)
        {
            StringBuilder strEMD = new StringBuilder();
            strEMD.Append("EMDI/SM");
            strEMD.Append(strSVCSegNO.Trim());
            if (strCommision.Length > 0)
            {
                strEMD.Append("/Z");
                strEMD.Append(strCommision);
            }
            strEMD.Append(strFop);
            if (strEndoresement.Length > 0)
            {
                strEMD.Append("/ER");
                strEMD.Append(strEndoresement);
            }
            if (strIC.Length > 0)
            {
                strEMD.Append("/IC");
                strEMD.Append(strIC);
            }
            // Tax fields are added only when clsCommon.glbCountryCode is "IN" or "LK"; in any
            // other country the three tax arguments are ignored.
            if (clsCommon.glbCountryCode == "IN" || clsCommon.glbCountryCode == "LK")
            {
                if (strTax1.Length > 0)
                {
                    strEMD.Append("/TX");
                    strEMD.Append(strTax1);
                }
                // The second tax is appended twice: once as given and once with every "F2"
                // replaced by "G1". Example: "100F2" adds "/TX100F2/TX100G1".
                if (strTax2.Length > 0)
                {
                    strEMD.Append("/TX");
                    strEMD.Append(strTax2);
                    strEMD.Append("/TX");
                    strEMD.Append(strTax2.Replace("F2", "G1"));
                }

                if (strTax3.Length > 0)
                {
                    strEMD.Append("/TX");
                    strEMD.Append(strTax3);
                }
            }
            string result = SendCommandAndGetResult(strEMD.ToString());
            // The reply is cut at the redisplay prompt only when the prompt is found past position
            // 0. The Replace after it then removes any remaining copy of the prompt that is
            // followed by a space.
            int lastIndex = result.IndexOf("@TAB AND ENTER TO REDISPLAY PNR");
            if (lastIndex > 0)
            {
                result = result.Substring(0, lastIndex);
            }

            result = result.Replace("@TAB AND ENTER TO REDISPLAY PNR ", "");
            // The dialog is shown whatever the outcome, with '@' turned into line breaks.
            MessageBox.Show(result.Replace("@", "\n"), mAppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (!result.Contains("EMD GENERATED"))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Sends a command without logging it and without reading the reply. Errors are shown in a
        /// dialog and not rethrown, so callers cannot tell whether the entry was delivered.
        /// </summary>
        internal static void ExecuteCommand(string command)
        {
            try
            {
                TerminalEmulationClass TE = new TerminalEmulationClass();
                TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        /// <summary>
        /// Main request-reply helper. It sends one entry, waits for a reply, follows continuation
        /// pages with "MR", and returns every display line followed by '@'. j counts send attempts
        /// and is reset for each new page; k counts empty polls. The 21st attempt throws "Problem
        /// with GD connectivity", as does the 21st empty poll. A command of exactly "" returns ""
        /// after being logged, and no '+' is stripped here.
        /// </summary>
        internal static string SendCommandAndGetResult(string command)
        {
            FPCommandLog(command);
            StringBuilder str = new StringBuilder();

            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            int i = 0;
            int j = 0;
            int k = 0;
            try
            {
                if (command == "") return "";
            // Retry point for both the busy-line case and the paging case. Each jump re-sends
            // command, which holds "MR" after the first page.
            L0:
                j++;
                try
                {
                    if (j > 20)
                    {
                        throw new Exception("Problem with GD connectivity");
                    }
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                catch (Exception ex)
                {
                    // Only the busy-line message causes a retry. The connectivity exception is
                    // rethrown, and any other MakeEntry error is swallowed, after which the method
                    // goes on to read whatever ResponseXML holds.
                    if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                    {
                        goto L0;
                    }
                    else if (ex.Message.ToString() == "Problem with GD connectivity")
                    {
                        throw new Exception("Problem with GD connectivity");
                    }
                }
                // This loop polls every eight seconds until the reply contains at least one LINE
                // element, and after twenty polls gives up as a connectivity problem.
                // Application.DoEvents keeps the form painting while it waits.
                while (true)
                {
                    k++;
                    xmlDoc.LoadXml(TE.ResponseXML);
                    xmlNode = xmlDoc.GetElementsByTagName("LINE");
                    if (xmlNode.Count == 0)
                    {
                        if (k > 20) throw new Exception("Problem with GD connectivity");
                        Application.DoEvents();
                        Thread.Sleep(8000);
                    }
                    else
                    {
                        break;
                    }
                }

                // Resets the poll counter so each continuation page gets its own 20-poll
                // allowance.
                k = 0;

                for (i = 0; i <= xmlNode.Count - 1; i++)
                {
                    // A line whose first child is ")" and whose last child is a SOM element means
                    // more output follows. The command becomes "MR", j resets, and the text
                    // gathered so far in str is kept and extended by the next page.
                    if (xmlNode[i].FirstChild.InnerText == ")" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        command = "MR";
                        j = 0;
                        goto L0;
                    }
                    // A blank line ending in SOM ends the display; anything after it in the reply
                    // is ignored.
                    if (xmlNode[i].InnerText == "" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        return str.ToString();
                    }
                    // Each line gets a trailing '@', so "A" and "B" come back as "A@B@" and
                    // Split('@') gives "A", "B", "". That empty last element is why most callers
                    // loop to Length - 1.
                    str.Append(xmlNode[i].InnerText);
                    str.Append("@");
                }
                return str.ToString();

            }
            catch
            {
                throw;
            }
            finally
            {
                // The session is closed whether the method returns, pages, or throws.
                TE.Close();
                TE = null;
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Variant of SendCommandAndGetResult for displays that contain tab stops. It strips one
        /// leading '+', turns TABSTOP markers into '·' before parsing, and joins lines with "\r\n"
        /// instead of '@'. The retry and paging limits are the same: 20 send attempts per page and
        /// 20 empty polls, each ending in the connectivity exception.
        /// </summary>
        internal static string SendCommandAndGetRefundResult(string command)
        {
            FPCommandLog(command);
            StringBuilder str = new StringBuilder();

            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            int i = 0;
            int j = 0;
            int k = 0;
            try
            {
                if (command == "") return "";
                // strip the extra "+" that may be prefixed to the command
                if (command.Substring(0, 1) == "+") command = command.Substring(1);

            L0:
                j++;
                string TETOStringLine;
                string strLine;
                try
                {
                    if (j > 20)
                    {
                        throw new Exception("Problem with GD connectivity");
                    }
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                    {
                        goto L0;
                    }
                    else if (ex.Message.ToString() == "Problem with GD connectivity")
                    {
                        throw new Exception("Problem with GD connectivity");
                    }
                }
                while (true)
                {
                    k++;
                    TETOStringLine = TE.ResponseXML;
                    // A TABSTOP that directly follows a CDATA end is moved inside the CDATA as
                    // '·', so the marker becomes part of that text. Any remaining TABSTOP elements
                    // then become a bare '·' between nodes. After this, InnerText carries '·'
                    // wherever the host placed a tab stop.
                    TETOStringLine = TETOStringLine.Replace("]]><TABSTOP/>", "·]]>");
                    TETOStringLine = TETOStringLine.Replace("]]><TABSTOP/>", "·]]>");
                    TETOStringLine = TETOStringLine.Replace("<TABSTOP/>", "·");
                    xmlDoc.LoadXml(TETOStringLine);
                    strLine = string.Empty;
                    xmlNode = xmlDoc.GetElementsByTagName("LINE");
                    if (xmlNode.Count == 0)
                    {
                        if (k > 20) throw new Exception("Problem with GD connectivity");
                        Application.DoEvents();
                        Thread.Sleep(8000);

                    }
                    else
                    {
                        break;
                    }
                }

                k = 0;

                for (i = 0; i <= xmlNode.Count - 1; i++)
                {
                    // InnerText of the whole LINE element is used, so the '·' markers and all
                    // child texts are included.
                    strLine = xmlNode[i].InnerText;
                    if (xmlNode[i].FirstChild.InnerText == ")" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        command = "MR";
                        j = 0;
                        goto L0;
                    }
                    if (strLine == "" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        return str.ToString();
                    }
                    str.Append(strLine);
                    // Lines end with CRLF, so callers split on line breaks rather than '@'.
                    str.Append("\r\n");

                }
                return str.ToString();

            }
            catch
            {
                throw;
            }
            finally
            {
                TE.Close();
                TE = null;
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Non-throwing variant that strips a leading '+', rewrites TABSTOP markers and joins lines
        /// with CRLF. It returns "-1" when attempts or polls run out and "" for any exception. It
        /// drops the last LINE element of each page. When nothing is gathered, it returns the first
        /// line's first child text.
        /// </summary>
        internal static string SendCommandAndGetResult3(string command)
        {
            FPCommandLog(command);
            StringBuilder str = new StringBuilder();

            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            int i = 0;
            int j = 0;
            int k = 0;
            try
            {
                if (command == "") return "";
                // strip the extra "+" that may be prefixed to the command
                if (command.Substring(0, 1) == "+") command = command.Substring(1);

            L0:
                j++;
                string TETOStringLine;
                string strLine;
                try
                {
                    if (j > 20)
                    {
                        // "-1" is the give-up signal; callers must test for it instead of catching
                        // an exception.
                        return "-1";
                    }
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                catch (Exception ex)
                {
                    // Only the busy-line message retries; every other MakeEntry error falls
                    // through to reading the reply.
                    if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                    {
                        goto L0;
                    }

                }
                while (true)
                {
                    k++;
                    TETOStringLine = TE.ResponseXML;
                    TETOStringLine = TETOStringLine.Replace("]]><TABSTOP/>", "·]]>");
                    TETOStringLine = TETOStringLine.Replace("]]><TABSTOP/>", "·]]>");
                    xmlDoc.LoadXml(TETOStringLine);
                    strLine = string.Empty;
                    xmlNode = xmlDoc.GetElementsByTagName("LINE");
                    if (xmlNode.Count == 0)
                    {
                        if (k > 20) return "-1";
                        Application.DoEvents();
                        Thread.Sleep(8000);

                    }
                    else
                    {
                        break;
                    }
                }

                k = 0;

                // Stops at Count - 2, so the last LINE element of each page is not added. With 4
                // lines, i runs over 0, 1 and 2.
                for (i = 0; i <= xmlNode.Count - 2; i++)
                {
                    strLine = xmlNode[i].InnerText;
                    if (xmlNode[i].FirstChild.InnerText == ")" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        command = "MR";
                        j = 0;
                        goto L0;
                    }
                    if (strLine == "" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        return str.ToString();
                    }
                    str.Append(strLine);
                    str.Append("\r\n");

                }
                // When the loop added nothing, for example because the reply has a single line,
                // the first line's first child text is returned without a line break.
                if (str.Length == 0)
                {
                    str.Append(xmlNode[0].FirstChild.InnerText);
                }
                return str.ToString();

            }
            catch (Exception ex)
            {
                if (ex.ToString() == "Unspecified error")
                    return "";

                return "";
            }
            finally
            {
                TE.Close();
                TE = null;
                xmlDoc = null;
            }
        }
        /// <summary>
        /// Same as SendCommandAndGetResult3 except that it stops at Count - 3, dropping the last
        /// two LINE elements of each page. It has the same "-1" and "" conventions.
        /// </summary>
        internal static string SendCommandAndGetResult2(string command)
        {
            FPCommandLog(command);
            StringBuilder str = new StringBuilder();

            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            int i = 0;
            int j = 0;
            int k = 0;
            try
            {
                if (command == "") return "";
                // strip the extra "+" that may be prefixed to the command
                if (command.Substring(0, 1) == "+") command = command.Substring(1);

            L0:
                j++;
                string TETOStringLine;
                string strLine;
                try
                {
                    if (j > 20)
                    {
                        return "-1";
                    }
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                    {
                        goto L0;
                    }
                }
                while (true)
                {
                    k++;
                    TETOStringLine = TE.ResponseXML;
                    TETOStringLine = TETOStringLine.Replace("]]><TABSTOP/>", "·]]>");
                    TETOStringLine = TETOStringLine.Replace("]]><TABSTOP/>", "·]]>");
                    xmlDoc.LoadXml(TETOStringLine);
                    strLine = string.Empty;
                    xmlNode = xmlDoc.GetElementsByTagName("LINE");
                    if (xmlNode.Count == 0)
                    {
                        if (k > 20) return "-1";
                        Application.DoEvents();
                        Thread.Sleep(8000);
                    }
                    else
                    {
                        break;
                    }
                }

                k = 0;

                for (i = 0; i <= xmlNode.Count - 3; i++)
                {
                    strLine = xmlNode[i].InnerText;
                    if (xmlNode[i].FirstChild.InnerText == ")" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        command = "MR";
                        j = 0;
                        goto L0;
                    }
                    if (strLine == "" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        return str.ToString();
                    }
                    str.Append(strLine);
                    str.Append("\r\n");

                }
                if (str.Length == 0)
                {
                    str.Append(xmlNode[0].FirstChild.InnerText);
                }
                return str.ToString();

            }
            catch (Exception ex)
            {
                if (ex.ToString() == "Unspecified error")
                    return "";

                return "";
            }
            finally
            {
                TE.Close();
                TE = null;
                xmlDoc = null;
            }
        }
        /// <summary>
        /// Returns one display line rather than the whole reply. It strips a leading '+', retries
        /// and polls like the other variants, and does not follow continuation pages. It returns
        /// "-1" when it gives up and "" on any exception.
        /// </summary>
        internal static string GetFirstLine(string command)
        {
            FPCommandLog(command);
            StringBuilder str = new StringBuilder();

            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            int j = 0;

            int k = 0;
            try
            {
                if (command == "") return "";
                // strip the extra "+" that may be prefixed to the command
                if (command.Substring(0, 1) == "+") command = command.Substring(1);

            L0:
                j++;
                try
                {
                    if (j > 20)
                    {
                        return "-1";
                    }
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                    {
                        goto L0;
                    }
                }
                while (true)
                {
                    k++;
                    xmlDoc.LoadXml(TE.ResponseXML);
                    xmlNode = xmlDoc.GetElementsByTagName("LINE");
                    if (xmlNode.Count == 0)
                    {
                        if (k > 20) return "-1";
                        Application.DoEvents();
                        Thread.Sleep(8000);
                    }
                    else
                    {
                        break;
                    }
                }

                k = 0;
                // The emptiness test trims, but the returned text is not trimmed. When the first
                // line is blank, the second is returned even if it is blank too.
                if (xmlNode[0].FirstChild.InnerText.Trim().Length > 0)
                {
                    return xmlNode[0].FirstChild.InnerText;
                }
                else
                {
                    return xmlNode[1].FirstChild.InnerText;
                }


            }
            catch (Exception ex)
            {
                if (ex.ToString() == "Unspecified error")
                    return "";

                return "";
            }
            finally
            {
                TE.Close();
                TE = null;
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Reads the PNR display on the caller's session and fills ObjPNR in place. It reads
        /// ResponseXML once, without polling or paging, and does not close TE. Status is set to 1
        /// and Message to the first line before any parsing, so a display without a header line
        /// still comes back with Status 1.
        /// </summary>
        internal static GalPNR GetGalPNRsandIATA(TerminalEmulationClass TE, string strPNR, GalPNR ObjPNR)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;

            string strLine = "";
            try
            {
                TE.MakeEntry("<FORMAT>*" + strPNR + "</FORMAT>");
                xmlDoc.LoadXml(TE.ResponseXML);
                xmlNode = xmlDoc.GetElementsByTagName("LINE");
                ObjPNR.Status = 1;
                ObjPNR.Message = xmlNode[0].FirstChild.InnerText;
                // The last LINE element is skipped.
                for (int i = 0; i < xmlNode.Count - 1; i++)
                {
                    // Padding to 64 keeps the fixed-column Substring calls below in range for
                    // short lines.
                    strLine = xmlNode[i].FirstChild.InnerText.PadRight(64);

                    // Because padding makes the length at least 64, this reduces to a '-' at
                    // column 3 or 4. The booking PCC is the text before the first '-'. Example:
                    // "ABC-..." gives "ABC" and "ABCD-..." gives "ABCD".
                    if ((strLine.Length > 4 && strLine.Substring(3, 1) == "-") || strLine.Substring(4, 1) == "-")
                    {
                        ObjPNR.BookingPCC = strLine.Substring(0, strLine.IndexOf("-"));
                    }
                    else if (strLine.Length > 0 && strLine.Substring(6, 1) == "/")
                    {
                        // A '/' at column 6 marks the header line: the PNR is its first six
                        // characters, and both IATA fields get columns 27–34. The current PCC
                        // comes from an extra QCA entry on the same session. The booking date is
                        // the line's last token passed through GetBookingDate, which places it in
                        // the past.
                        ObjPNR.PNR = strLine.Substring(0, 6);
                        ObjPNR.AgencyIATA = strLine.Substring(27, 8);
                        ObjPNR.BookingIATA = strLine.Substring(27, 8);
                        ObjPNR.CurrentPCC = GetCurrentPCC(TE);
                        var arrVal = strLine.Trim().Split(' ');
                        ObjPNR.BookingDate = GetBookingDate(arrVal[arrVal.Length - 1]);
                        // When no booking-PCC line came before the header, the current PCC stands
                        // in for it.
                        if (ObjPNR.BookingPCC == null)
                        {
                            ObjPNR.BookingPCC = ObjPNR.CurrentPCC;
                        }

                        // Parsing stops at the first header line; later lines are not read.
                        return ObjPNR;
                    }
                }
                return ObjPNR;
            }
            catch (Exception)
            {

                clsCommon.ErrLog("exception in  GetGalPNRsandIATA()");
                throw;
            }
        }

        /// <summary>
        /// Same QCA entry as GetPCC, but it returns a fixed four characters from column 6 instead
        /// of reading up to the next space. It runs on the caller's session and does not close it.
        /// </summary>
        private static string GetCurrentPCC(TerminalEmulationClass TE)
        {
            XmlNodeList xmlNode;
            XmlDocument xmlDoc = new XmlDocument();
            TE.MakeEntry("<FORMAT>QCA</FORMAT>");
            xmlDoc.LoadXml(TE.ResponseXML);
            xmlNode = xmlDoc.GetElementsByTagName("LINE");
            return xmlNode[0].FirstChild.InnerText.Substring(6, 4);
        }
        /// <summary>
        /// Reads a TTB display for one segment into objPNRsegment. The first three '@' parts are
        /// skipped. Failures are shown in a dialog and not rethrown, so the segment may be left
        /// partly filled.
        /// </summary>
        private static void GetSegmentDetails(string strSegment, PNRSegment objPNRsegment)
        {
            try
            {
                string strTTB = SendCommandAndGetResult("TTB" + strSegment);
                string[] strArrTTB = strTTB.Split('@');
                string strLine = "";
                string strDurationTime = string.Empty;
                for (int i = 3; i < strArrTTB.Length - 1; i++)
                {
                    strLine = strArrTTB[i];
                    // A dashed line ends parsing, but only once a TOTAL line has set
                    // FlightDuration; dashed lines before that are passed over.
                    if (strLine.Substring(0, 6) == "------" && objPNRsegment.FlightDuration != null)
                    {
                        return;
                    }
                    if (strLine.Substring(0, 5) == "TOTAL")
                    {
                        // Duration comes from five characters at column 33 with ':' removed.
                        // Example: "12:30" becomes "1230".
                        objPNRsegment.FlightDuration = strLine.Substring(33, 5).Replace(":", "").Trim();
                    }
                    else
                    {
                        if (strLine.Substring(0, 6) != "------")
                        {
                            // The departure terminal is taken only from the first detail line,
                            // while the arrival terminal and carrier are overwritten by each later
                            // line. For a multi-leg display they therefore describe the last leg.
                            if (objPNRsegment.DepartureTerminal == null)
                            {
                                objPNRsegment.DepartureTerminal = strLine.Substring(12, 2);
                            }
                            objPNRsegment.ArrivalTerminal = strLine.Substring(31, 2);
                            objPNRsegment.Carrier = strLine.Substring(56, 3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        /// <summary>
        /// Parses the *H history display into PNRSegment objects for past segments. The parsed
        /// segment lines must start with a space, so the number is the second token. A failure on
        /// one line is logged and that line is skipped. A failure outside the line loop is logged
        /// through ErrLog and returns whatever was collected so far.
        /// </summary>
        internal static List<PNRSegment> GetItineraryHistory(TerminalEmulationClass TE)
        {
            List<PNRSegment> lstPNRSegment = new List<PNRSegment>();
            try
            {
                string strHistoryResult = "";
                strHistoryResult = SendCommandAndGetResult("*H");
                String[] arrValue = strHistoryResult.Split('@');
                string strLine = "";
                // The second line must be the non-active header, otherwise an empty list is
                // returned. A reply with no '@' has no index 1, and the outer catch returns the
                // empty list.
                if (arrValue[1] == "** NON-ACTIVE PRODUCTS **")
                {
                    string tempValue = string.Empty;
                    int segmentNumber = 0;
                    // Starts after the header pair and stops before the empty element left by the
                    // trailing '@'.
                    for (int i = 2; i < arrValue.Length - 1; i++)
                    {
                        PNRSegment obPNRSegment;
                        try
                        {
                            strLine = arrValue[i];
                            // History segments end at the creator block; the list is returned at
                            // once.
                            if (strLine.Contains("** ORIGINAL CREATOR **"))
                            {
                                return lstPNRSegment;
                            }
                            strLine = strLine.Replace("  ", " ");
                            // Repeats the halving Replace until no double space remains, so
                            // Split(' ') gives one token per field.
                            while (strLine.IndexOf("  ") > -1)
                            {
                                strLine = strLine.Replace("  ", " ");
                            }

                            string[] strArrVal = strLine.Split(' ');

                            tempValue = strArrVal[1].Replace(".", "");
                            // A segment line needs a numeric number of fewer than three characters
                            // that does not start with '0', more than three tokens, and no "TUR"
                            // or "SUR" anywhere. PadRight(1) keeps the first-character test from
                            // throwing when tempValue is empty.
                            if (IsNumaric(tempValue) && tempValue.Length < 3 &&
                                strArrVal.Length > 3 & !strLine.Contains("TUR") & !strLine.Contains("SUR") & tempValue.PadRight(1).Substring(0, 1) != "0")
                            {

                                // SVC lines pass the filter above but are not turned into
                                // segments.
                                if (strArrVal[2] != "SVC")
                                {
                                    obPNRSegment = new PNRSegment();
                                    segmentNumber = Convert.ToInt16(tempValue);
                                    obPNRSegment.SegmentNumber = segmentNumber;
                                    // Layout 1: the carrier is its own two-letter token, followed
                                    // by flight number, class, date, city pair, status and times.
                                    // Example tokens after "1.": "XX", "123", "Y", "15JAN",
                                    // "AAABBB", "HK1", "930", "1145".
                                    if (strArrVal[2].Trim().Length == 2)
                                    {
                                        obPNRSegment.Flight = strArrVal[2];
                                        obPNRSegment.FlightNumber = strArrVal[3];
                                        obPNRSegment.SegmentClass = strArrVal[4];
                                        obPNRSegment.FlightDate = GetBookingDate(strArrVal[5]);
                                        obPNRSegment.DepartureAirport = strArrVal[6].Substring(0, 3);
                                        obPNRSegment.ArrivalAirport = strArrVal[6].Substring(3, 3);
                                        obPNRSegment.SegmentStatus = strArrVal[7].Substring(0, 2);
                                        // Departure times are padded to four digits, so "930"
                                        // becomes "0930". Arrival times are not padded.
                                        obPNRSegment.DepartureTime = strArrVal[8].PadLeft(4, '0');

                                        obPNRSegment.ArrivalTime = strArrVal[9].Replace("#", "");
                                        // A '#' on the arrival time means arrival the next day;
                                        // GetIncrementedDate adds one day to the flight date.
                                        if (strArrVal[9].Contains("#"))
                                        {
                                            obPNRSegment.ArrivalDate = GetIncrementedDate(obPNRSegment.FlightDate);

                                        }
                                        else
                                        {
                                            obPNRSegment.ArrivalDate = obPNRSegment.FlightDate;
                                        }

                                    }
                                    else if (Convert.ToInt16(tempValue) > 9)
                                    {
                                        // Layout 2, used for segment numbers above 9: carrier and
                                        // flight number come as one token and are split after two
                                        // characters. The arrival time is optional here.
                                        obPNRSegment.Flight = strArrVal[2].PadRight(2).Substring(0, 2);
                                        obPNRSegment.FlightNumber = strArrVal[2].PadRight(2).Substring(2);
                                        obPNRSegment.SegmentClass = strArrVal[3];
                                        obPNRSegment.FlightDate = GetBookingDate(strArrVal[4]);
                                        obPNRSegment.DepartureAirport = strArrVal[5].PadRight(10).Substring(0, 3);
                                        obPNRSegment.ArrivalAirport = strArrVal[5].PadRight(10).Substring(3, 3);
                                        obPNRSegment.SegmentStatus = strArrVal[6].PadRight(10).Substring(0, 2);
                                        obPNRSegment.DepartureTime = strArrVal[7].PadLeft(4, '0');
                                        if (strArrVal.Length > 8)
                                        {
                                            obPNRSegment.ArrivalTime = strArrVal[8].Replace("#", "");
                                            if (strArrVal[8].Contains("#"))
                                            {
                                                obPNRSegment.ArrivalDate = GetIncrementedDate(obPNRSegment.FlightDate);
                                            }
                                            else
                                            {
                                                obPNRSegment.ArrivalDate = obPNRSegment.FlightDate;
                                            }
                                        }
                                    }
                                    else if (strArrVal[2].Trim().Length == 6 && IsNumaric(strArrVal[2].Substring(2, 4)))
                                    {
                                        // Layout 3: a six-character token whose last four
                                        // characters are numeric, such as "XX1234", is split into
                                        // carrier "XX" and flight number "1234".
                                        obPNRSegment.Flight = strArrVal[2].Substring(0, 2);
                                        obPNRSegment.FlightNumber = strArrVal[2].Substring(2, 4);
                                        obPNRSegment.SegmentClass = strArrVal[3];
                                        obPNRSegment.FlightDate = GetBookingDate(strArrVal[4]);
                                        obPNRSegment.DepartureAirport = strArrVal[5].Substring(0, 3);
                                        obPNRSegment.ArrivalAirport = strArrVal[5].Substring(3, 3);
                                        obPNRSegment.SegmentStatus = strArrVal[6].Substring(0, 2);

                                        obPNRSegment.DepartureTime = strArrVal[7].PadLeft(4, '0');

                                        obPNRSegment.ArrivalTime = strArrVal[8].Replace("#", "");
                                        if (strArrVal[8].Contains("#"))
                                        {
                                            obPNRSegment.ArrivalDate = GetIncrementedDate(obPNRSegment.FlightDate);

                                        }
                                        else
                                        {
                                            obPNRSegment.ArrivalDate = obPNRSegment.FlightDate;
                                        }
                                    }
                                    // A segment is kept only when one of the three layouts set the
                                    // departure airport; lines in no known layout are dropped.
                                    if (obPNRSegment.DepartureAirport != null)
                                    {
                                        // SegmentLine has the form "AAA-BBB/<date>/XX 123/Y/HK".
                                        // GetAllItinerary builds the same form.
                                        obPNRSegment.SegmentLine = obPNRSegment.DepartureAirport + "-" + obPNRSegment.ArrivalAirport + "/" + obPNRSegment.FlightDate + "/" + obPNRSegment.Flight + " " + obPNRSegment.FlightNumber + "/" + obPNRSegment.SegmentClass + "/" + obPNRSegment.SegmentStatus;
                                        lstPNRSegment.Add(obPNRSegment);
                                    }

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Per-line errors go to the command log rather than the error log, and
                            // parsing continues with the next line.
                            FPCommandLog(ex.Message.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The partial list is returned instead of rethrowing, unlike GetAllItinerary.
                clsCommon.ErrLog("exception in GetItineraryHistory() " + ex.ToString());
                return lstPNRSegment;
            }
            finally
            {
            }

            return lstPNRSegment;
        }
        internal static string GetFareDetailRule(string strCommand)
        {
            // Returns the reply unparsed, '@'-joined as SendCommandAndGetResult produces it.
            string result = SendCommandAndGetResult(strCommand);
            return result;
        }
        /// <summary>
        /// Runs a fare display and lists fare amount and fare basis for each row whose column 2 is
        /// a digit. The airline code and the TE created here take no part in the result.
        /// </summary>
        internal static List<FareDetail> GetFareRule(string strCommand, string strAirlineCode = "")
        {
            try
            {
                string line = string.Empty;
                TerminalEmulationClass TE = new TerminalEmulationClass();
                string strFareResult = SendCommandAndGetResult(strCommand);
                string[] resultNew = strFareResult.Split('@');
                List<FareDetail> LstfareDetail = new List<FareDetail>();
                if (resultNew.Length < 4)
                {
                    // A reply of fewer than four parts is treated as a host message. Example:
                    // "X@MSG@" splits into three parts, and "MSG" is shown before an empty list is
                    // returned.
                    MessageBox.Show(resultNew[1], clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return LstfareDetail;
                }
                else
                {
                    FareDetail fareDetail;
                    for (int jk = 0; jk < resultNew.Length - 1; jk++)
                    {
                        line = resultNew[jk];
                        // The loop stops before the trailing empty element, but any earlier line
                        // shorter than three characters makes Substring throw.
                        if (IsNumaric(line.Substring(2, 1)))
                        {
                            fareDetail = new FareDetail();
                            // The fare is ten characters at column 8 with every 'R' removed; the
                            // basis is eight characters at column 18.
                            fareDetail.Fare = line.Substring(8, 10).Replace("R", "").Trim();
                            fareDetail.FareBasis = line.Substring(18, 8).Trim();
                            LstfareDetail.Add(fareDetail);
                        }
                    }
                }
                return LstfareDetail;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one character at column 30 of the *IA reply when the first two characters are
        /// numeric; otherwise it returns the whole reply with line breaks, for display. TE takes no
        /// part.
        /// </summary>
        internal static string GetTotalPaxNo(TerminalEmulationClass TE)
        {
            string result = SendCommandAndGetResult("*IA");
            string strLine = result.Substring(0, 2).Trim();

            if (clsCommon.IsNumaric(strLine))
            {
                // Only one character is returned, so the value can hold a single digit.
                return result.Substring(30, 1);
            }
            else
                return result.Replace("@", Environment.NewLine);
        }

        /// <summary>
        /// Parses the *IA itinerary into PNRSegment objects numbered 1, 2, 3 in display order
        /// through PNRSegmentID. Errors are logged and rethrown, unlike GetItineraryHistory.
        /// </summary>
        internal static List<PNRSegment> GetAllItinerary(TerminalEmulationClass TE)
        {
            List<PNRSegment> lstPNRSegment = new List<PNRSegment>();
            try
            {
                string result = "";
                result = SendCommandAndGetResult("*IA");
                String[] strArrResult = result.Split('@');
                string strLine = "";
                string tempValue = string.Empty;
                int segmentNumber = 0;
                for (int i = 0; i < strArrResult.Length - 1; i++)
                {
                    // Each line is trimmed first, so the segment number is token 0 here, unlike
                    // the history parser.
                    strLine = strArrResult[i].Trim();
                    strLine = strLine.Replace("  ", " ");
                    while (strLine.IndexOf("  ") > -1)
                    {
                        strLine = strLine.Replace("  ", " ");
                    }

                    string[] strArrVal = strLine.Split(' ');
                    tempValue = strArrVal[0].Replace(".", "");
                    if (IsNumaric(tempValue) && strArrVal.Length > 3)
                    {
                        PNRSegment objPNRSegment = new PNRSegment();
                        segmentNumber = Convert.ToInt16(tempValue);
                        objPNRSegment.SegmentNumber = segmentNumber;
                        objPNRSegment.Flight = strArrVal[1];
                        objPNRSegment.FlightNumber = strArrVal[2];
                        objPNRSegment.SegmentClass = strArrVal[3];
                        // If token 4 starts with two digits it is a date, followed by the city
                        // pair and status. Otherwise token 4 is itself the city pair, and
                        // FlightDate and SegmentStatus stay unset.
                        if (clsCommon.IsNumaric(strArrVal[4].PadRight(2).Substring(0, 2)))
                        {
                            objPNRSegment.FlightDate = GetDate(strArrVal[4]);
                            objPNRSegment.DepartureAirport = strArrVal[5].Substring(0, 3);
                            objPNRSegment.ArrivalAirport = strArrVal[5].Substring(3, 3);
                            objPNRSegment.SegmentStatus = strArrVal[6].Substring(0, 2);
                        }
                        else
                        {
                            objPNRSegment.DepartureAirport = strArrVal[4].Substring(0, 3);
                            objPNRSegment.ArrivalAirport = strArrVal[4].Substring(3, 3);
                        }
                        // PNRSegmentID counts kept segments and can differ from SegmentNumber when
                        // display lines are skipped.
                        objPNRSegment.PNRSegmentID = lstPNRSegment.Count + 1;
                        // Any flight number other than "OPEN" expects times in tokens 7 and 8,
                        // whichever date form matched above.
                        if (objPNRSegment.FlightNumber != "OPEN")
                        {
                            objPNRSegment.DepartureTime = strArrVal[7];
                            objPNRSegment.ArrivalTime = strArrVal[8].Replace("#", "");
                            if (strArrVal[8].Contains("#"))
                            {
                                objPNRSegment.ArrivalDate = GetIncrementedDate(objPNRSegment.FlightDate);

                            }
                            else
                            {
                                objPNRSegment.ArrivalDate = objPNRSegment.FlightDate;
                            }
                        }
                        objPNRSegment.SegmentLine = objPNRSegment.DepartureAirport + "-" + objPNRSegment.ArrivalAirport + "/" + objPNRSegment.FlightDate + "/" + objPNRSegment.Flight + " " + objPNRSegment.FlightNumber + "/" + objPNRSegment.SegmentClass + "/" + objPNRSegment.SegmentStatus;
                        lstPNRSegment.Add(objPNRSegment);
                    }
                }
                return lstPNRSegment;
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog("exception in GetAllItinerary() " + ex.ToString());
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns the day after departureDate. The input is parsed with Convert.ToDateTime in the
        /// current culture and rebuilt from an MM/dd/yyyy string. The last day of December in year
        /// Y gives the first of January in year Y+1. The output uses "dd/MMM/yyyy", so its
        /// separators follow the culture's date separator, a different shape from GetDate's
        /// "d-Mmm-yyyy".
        /// </summary>
        public static string GetIncrementedDate(string departureDate)
        {
            try
            {
                string incrementedDate = Convert.ToDateTime(departureDate).ToString("MM/dd/yyyy");
                // Fixed offsets 0, 3 and 6 assume the culture's date separator is one character
                // long.
                int monthName = Convert.ToInt32(incrementedDate.Substring(0, 2));
                int DD = Convert.ToInt32(incrementedDate.Substring(3, 2));
                int YYYY = Convert.ToInt32(incrementedDate.Substring(6, 4));
                DateTime curDate = new DateTime(YYYY, monthName, DD);
                curDate = curDate.AddDays(1);
                return curDate.ToString("dd/MMM/yyyy");
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace
                    + " InnerException " + ex.InnerException);
                throw;
            }
        }

        /// <summary>
        /// Reads the mileage table from FM*&lt;line&gt;. It scans from the bottom up for the last
        /// line starting "NUC", never reaching index 0. It then returns the column for the
        /// requested surcharge band.
        /// </summary>
        internal static string GetMileageRouting(string lineNo, string mileageRouting)
        {
            try
            {
                string strLine = string.Empty;
                string[] arrLine;
                string result = SendCommandAndGetResult("FM*" + lineNo);
                string[] lstString = result.Split(new string[] { "@" }, StringSplitOptions.None);

                for (int i = lstString.Length - 1; i > 0; i--)
                {
                    strLine = lstString[i];
                    if (strLine.PadRight(64).Substring(0, 3) == "NUC")
                    {
                        // Whitespace runs become single spaces so that column positions turn into
                        // token indexes.
                        strLine = System.Text.RegularExpressions.Regex.Replace(strLine, @"\s+", " ");
                        arrLine = strLine.Split(' ');
                        // Band to token mapping: "5M" to token 2, "10M" to 3, "15M" to 4, "20M" to
                        // 5, "25M" to 6. Any other code leaves the loop through the break and
                        // returns "".
                        if (mileageRouting == "5M")
                        {
                            return arrLine[2];
                        }
                        else if (mileageRouting == "10M")
                        {
                            return arrLine[3];
                        }
                        else if (mileageRouting == "15M")
                        {
                            return arrLine[4];
                        }
                        else if (mileageRouting == "20M")
                        {
                            return arrLine[5];
                        }
                        else if (mileageRouting == "25M")
                        {
                            return arrLine[6];
                        }
                        break;
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace
                   + " InnerException " + ex.InnerException);
                throw;
            }

        }

        /// <summary>
        /// Parses the *N name display into PNRPax objects and numbers passengers 1, 2, 3 across
        /// every line. Each surname group can hold several given names, and each becomes its own
        /// passenger with the shared surname. The TE argument takes no part.
        /// </summary>
        internal static List<PNRPax> GetPax(TerminalEmulationClass TE)
        {
            List<PNRPax> lstPNRPax = new List<PNRPax>();

            try
            {
                string[] arrAllPax, arrParam, arrPax;
                string strPax;
                string strPaxType = string.Empty;
                string allPaxDetails = "";
                int PaxNumber = 0;

            // Entry is repeated for as long as the reply contains the queue banner; no attempt
            // count applies to this jump.
            Starts:
                allPaxDetails = SendCommandAndGetResult("*N");

                // With no booking file open, a dialog is shown and an empty list returned.
                if (allPaxDetails.Contains("NO B.F. TO DISPLAY - CREATE OR RETRIEVE FIRST"))
                {
                    MessageBox.Show("NO B.F. TO DISPLAY - CREATE OR RETRIEVE FIRST", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return lstPNRPax;
                }
                else if (allPaxDetails.Contains("MIN BOOKING FILE QUEUES"))
                {
                    goto Starts;
                }

                arrAllPax = allPaxDetails.Split('@');
                int PaxCount = 0;
                for (int i = 0; i < arrAllPax.Length; i++)
                {

                    // Lines shorter than six characters are skipped.
                    if (arrAllPax[i].Length < 6)
                    {
                        continue;
                    }
                    else if (!((arrAllPax[i].Substring(6, 1) == "/" && arrAllPax[i].IndexOf(".") == -1) || arrAllPax[i].IndexOf("** THIS BF IS CURRENTLY IN USE **") > -1))
                    {

                        // Header lines (a '/' at column 6 and no '.') and the in-use banner are
                        // excluded. Every other line is split on '.', and part 0, the text before
                        // the first '.', is never read as a name.
                        arrParam = arrAllPax[i].Split('.');

                        for (int j = 1; j < arrParam.Length; j++)
                        {
                            // A part starting with "I" is an infant whose name starts at column 3.
                            // A part containing "*-C" or "*P-C" is a child, and anything else is
                            // an adult. Child and adult names start at column 1. All spaces are
                            // removed.
                            if (arrParam[j].Substring(0, 1) == "I")
                            {
                                strPax = arrParam[j].Substring(3).Replace(" ", "");
                                strPaxType = "Infant";

                            }
                            else if (arrParam[j].Contains("*-C") || arrParam[j].Contains("*P-C"))
                            {
                                strPax = arrParam[j].Substring(1).Replace(" ", "");
                                strPaxType = "CHD";
                            }
                            else
                            {
                                strPax = arrParam[j].Substring(1).Replace(" ", "");
                                strPaxType = "ADT";
                            }

                            // Example: "1AAA/BBB/CCC" becomes "AAA/BBB/CCC", which splits into
                            // three parts, so two passengers follow: "AAA/BBB" and "AAA/CCC".
                            // "1AAA/BBB" alone gives one passenger. A part with no '/' gives none.
                            arrPax = strPax.Split('/');
                            if (arrPax.Length > 2)
                            {
                                for (int k = 1; k < arrPax.Length; k++)
                                {
                                    PNRPax objPax = new PNRPax();
                                    PaxNumber++;
                                    // Anything after '~' and then after '*' in a given name is
                                    // dropped, so "BBB*C" becomes "BBB".
                                    string[] arrPaxName = arrPax[k].Split('~');
                                    arrPaxName = arrPaxName[0].Split('*');
                                    objPax.PaxName = arrPax[0] + "/" + arrPaxName[0];
                                    objPax.PaxNumber = PaxNumber.ToString();
                                    objPax.PaxType = strPaxType;
                                    lstPNRPax.Add(objPax);
                                    PaxCount += 1;
                                }
                            }
                            else if (arrPax.Length > 1)
                            {
                                PNRPax objPax = new PNRPax();
                                PaxNumber++;
                                string[] arrPaxName = arrPax[1].Split('~');
                                arrPaxName = arrPaxName[0].Split('*');
                                objPax.PaxName = arrPax[0] + "/" + arrPaxName[0];
                                objPax.PaxType = strPaxType;
                                objPax.PaxNumber = PaxNumber.ToString();
                                lstPNRPax.Add(objPax);
                                PaxCount += 1;
                            }
                        }
                    }
                }

                return lstPNRPax;

            }
            catch (Exception ex)
            {
                clsCommon.ErrLog("exceptionin  GetPax()" + ex.ToString());
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Lists ticket entries from *HTE as "number~name" strings. The "IGNORE AND RE-ENTER"
        /// dialog does not stop parsing.
        /// </summary>
        internal static List<string> GetTotTkt()
        {
            try
            {

                string[] arrpax;
                List<string> lstTktDetails = new List<string>();
                string result = SendCommandAndGetResult("*HTE");
                if (result.Contains("IGNORE AND RE-ENTER"))
                {
                    MessageBox.Show("IGNORE AND RE-ENTER - *HTE ", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                arrpax = result.Split('@');

                if (arrpax[0].Contains("TKT:"))
                {
                    // For a single-ticket reply, the number is twenty characters from column 5
                    // with spaces removed, and the name is everything from column 31, trimmed.
                    lstTktDetails.Add(arrpax[0].Substring(5, 20).Replace(" ", "").Trim() + "~" + arrpax[0].Substring(31).Trim());
                    return lstTktDetails;
                }
                else
                {
                    // A list reply skips two header lines and two trailer parts. Each entry is
                    // number~name, as in the single-ticket case.
                    for (int i = 2; i < arrpax.Length - 2; i++)
                    {
                        lstTktDetails.Add((arrpax[i].Substring(8, 17).Trim()) + "~" + (arrpax[i].Substring(24).Trim()));
                    }
                    return lstTktDetails;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Availability-style reader that returns lines joined with '@' after the first. It strips
        /// a leading '+', reads up to five times when no LINE elements arrive, and does not follow
        /// continuation pages. strTrvDay and strAirline take no part. Errors are rethrown with the
        /// current line and the full response XML appended.
        /// </summary>
        public static string GetAirResult(string command, string strTrvDay, string strAirline)
        {
            string commandNew = command;
            FPCommandLog(command);
            string s = string.Empty;
            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            string result = "";
            int i = 0;
            int j = 0;
            try
            {
                if (command == "") return "";
                // strip the extra "+" that may be prefixed to the command
                if (command.Substring(0, 1) == "+") command = command.Substring(1);

            // A busy-line error resets j and jumps back here, so busy retries are not counted
            // toward the five-read limit.
            L0:
                try
                {
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                    {
                        j = 0;
                        goto L0;
                    }
                }
                xmlDoc.LoadXml(TE.ResponseXML);
                xmlNode = xmlDoc.GetElementsByTagName("LINE");
                j++;
                // Each empty reply re-sends the command. After five sends with no LINE elements,
                // the loop below has nothing to read and "" is returned.
                if (j < 5 && xmlNode.Count == 0)
                {
                    goto L0;
                }
                for (i = 0; i <= xmlNode.Count - 1; i++)
                {
                    // The first child is padded to 64 columns. When the last child's text differs,
                    // it is appended after two spaces, which keeps trailing fields apart from the
                    // main text.
                    s = xmlNode[i].FirstChild.InnerText.PadRight(64);
                    if (xmlNode[i].LastChild.InnerText != s)
                    {
                        s = s.Trim()
                            + "  " + xmlNode[i].LastChild.InnerText;
                    }


                    // Reading ends at a blank line ending in CARRIAGE_RETURN, at an empty line
                    // ending in SOM, or at the no-service message, returning whatever was
                    // gathered.
                    if (s.Trim() == "" && xmlNode[i].LastChild.Name == "CARRIAGE_RETURN")
                    {
                        return result;
                    }

                    if (xmlNode[i].FirstChild.InnerText == "" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        return result;
                    }
                    if (xmlNode[i].FirstChild.InnerText.Contains("NO DIRECT OR CONNECTING SERVICE"))
                    {
                        return result;
                    }
                    else if (s.Contains("OPERATED BY"))
                    {

                    }
                    else if (result == "")
                    {
                        // Lines containing "OPERATED BY" were dropped by the empty branch above.
                        // The first kept line is trimmed, while later ones keep their 64-column
                        // padding. Each is followed by '@'.
                        result = s.Trim() + "@";
                    }
                    else
                    {
                        result = result + s + "@";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // The new exception carries the original message, the line being processed and the
                // whole response XML, but not the original stack trace.
                throw new Exception(ex.Message.ToString() + System.Environment.NewLine + "Problem at Line -" + s
                   + System.Environment.NewLine + " GD Response - " + xmlDoc.InnerXml + System.Environment.NewLine);
            }
            finally
            {
                TE.Close();
                TE = null;
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Airline-filtered reader. It strips a leading '+', follows ")" continuation pages with
        /// "MR" and reads up to five times when the reply is empty. It drops lines whose tail
        /// carries the airline marker or the other fixed marker. The result is built as
        /// '@'-separated entries, with no trailing '@'.
        /// </summary>
        public static string GetAirResult(string command, string strAirlineCode)
        {
            FPCommandLog(command);
            TerminalEmulationClass TE = new TerminalEmulationClass();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNodeList xmlNode;
            string result = "";
            int i = 0;
            int j = 0;
            try
            {
                if (command == "") return "";
                // strip the extra "+" that may be prefixed to the command
                if (command.Substring(0, 1) == "+") command = command.Substring(1);

            // L0 and L1 mark the same point; both re-send command.
            L0:
            L1:
                try
                {
                    TE.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                }
                catch (Exception ex)
                {
                    if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                    {
                        j = 0;
                        goto L1;
                    }
                }

                xmlDoc.LoadXml(TE.ResponseXML);
                xmlNode = xmlDoc.GetElementsByTagName("LINE");
                j++;
                // As in the three-argument overload: each empty reply re-sends, for at most five
                // sends.
                if (j < 5 && xmlNode.Count == 0)
                {
                    goto L1;
                }
                for (i = 0; i <= xmlNode.Count - 1; i++)
                {
                    string str = xmlNode[i].FirstChild.InnerText;
                    // When the last child differs from the first, its text is appended after one
                    // space.
                    if (xmlNode[i].LastChild.InnerText != str)
                    {
                        str = str + " " + xmlNode[i].LastChild.InnerText;
                    }

                    // On a continuation marker the command becomes "MR" and result keeps what was
                    // gathered. j is not reset here, so one attempt counter covers all pages.
                    if (str == ")" && xmlNode[i].LastChild.Name == "SOM")
                    {
                        command = "MR";
                        goto L0;
                    }
                    // Parsing stops at an empty SOM line or at the "return to main display"
                    // prompt.
                    if (str == "" && xmlNode[i].LastChild.Name == "SOM" || str.Contains("TO RETURN TO MAIN DISPLAY"))
                    {
                        return result;
                    }

                    // Lines whose three characters ending one place before the end equal
                    // "*"+strAirlineCode, or whose last four characters equal the fixed marker,
                    // are skipped. Any kept or tested line must be at least four characters long,
                    // or Substring throws and the catch rethrows with the message only.
                    if (str.Substring(str.Length - 4, 3) != "*" + strAirlineCode && str.Substring(str.Length - 4) != "*GAL")
                    {
                        if (result == "")
                        {
                            // The first kept line loses its last four characters. A later line
                            // starting with a digit opens a new '@' entry, and any other line is
                            // appended with one space as a continuation.
                            result = str.Substring(0, str.Length - 4);
                        }
                        else if (clsCommon.IsNumaric(str.Substring(0, 1)))
                        {
                            result = result + "@" + str.Trim();
                        }
                        else
                        {
                            result = result + " " + str.Trim();
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                if (ex.Message.ToString() == "Problem with SubmitTerminalData.  Line may be busy.  Error Code: 8")
                {
                    GetAirResult(command, strAirlineCode);
                    return "";
                }
                else
                {
                    throw new Exception(ex.Message.ToString());
                }
            }
            finally
            {
                TE.Close();
                TE = null;
                xmlDoc = null;
            }
        }
        /// <summary>
        /// Rewrites strResult in place, from index 1 onward. Lines with '#' at column 57 are
        /// expanded with schedule lines fetched through GetAirResult("A@#&lt;line&gt;", "AI"), and
        /// each rewritten line gets "~" plus the three characters at column 58. Longer lines
        /// without '#' only get the same "~xxx" suffix. selSector must be at least six characters
        /// (two three-letter codes).
        /// </summary>
        public static void SearchMoreResult(string[] strResult, string selSector)
        {
            try
            {
                string strVal = string.Empty;
                string strSec = string.Empty;
                string strKey = string.Empty;
                string strLineCode = string.Empty;
                string farebasis = string.Empty;
                string comResult = string.Empty;
                for (int i = 1; i < strResult.GetLength(0); i++)
                {
                    strVal = strResult[i];
                    strVal = strVal.PadRight(20);
                    strKey = strVal.Substring(2, 3) + strVal.Substring(6, 3);
                    // Column 57 must exist: PadRight(20) does not guarantee that, so a non-blank
                    // line shorter than 58 characters makes Substring throw.
                    if (strVal.Trim().Length > 0 && strVal.Substring(57, 1) == "#")
                    {
                        strLineCode = strVal.Substring(0, 2).Trim();
                        // Column 5 is replaced by a space before the line is used as a search key.
                        strVal = strVal.Substring(0, 5) + " " + strVal.Substring(6);
                        comResult = GetAirResult("A@#" + strLineCode, "AI");
                        strKey = selSector.Substring(0, 3) + " " + selSector.Substring(3, 3);
                        // The schedule reply may show the city pair with a digit between the
                        // codes. Example: selSector "AAABBB" turns "AAA1BBB", "AAA2BBB" and
                        // "AAA3BBB" into "AAA BBB", so the key built from the original line can be
                        // found.
                        comResult = comResult.Replace(selSector.Substring(0, 3) + "1" + selSector.Substring(3, 3), strKey);
                        comResult = comResult.Replace(selSector.Substring(0, 3) + "2" + selSector.Substring(3, 3), strKey);
                        comResult = comResult.Replace(selSector.Substring(0, 3) + "3" + selSector.Substring(3, 3), strKey);
                        // The reply is cut to start at the line's first 14 characters only when
                        // they are found past position 0; otherwise the whole reply is kept.
                        int lineno = comResult.IndexOf(strVal.Substring(0, 14));
                        if (lineno > 0)
                        {
                            comResult = comResult.Substring(lineno);
                        }

                        string[] flightSchedule = comResult.Split('@');
                        for (int j = 0; j < flightSchedule.Length; j++)
                        {
                            strSec = strResult[i].Substring(0, 5) + " " + strResult[i].Substring(6, 4);
                            // The line must be longer than 58 characters when trimmed, and its
                            // first five characters plus a space plus columns 6–9 must equal the
                            // first ten of a schedule line.
                            if (strResult[i].Trim().Length > 58 && strSec == flightSchedule[j].Substring(0, 10))
                            {
                                farebasis = strResult[i].Substring(58, 3);
                                strResult[i] = flightSchedule[j] + "~" + farebasis;
                                i++;
                            }
                        }
                        i--;
                    }
                    else if (strVal.Trim().Length > 59)
                    {
                        // For other long lines, the last six characters of the padded line are cut
                        // and "~" plus the three characters at column 58 are appended.
                        farebasis = strResult[i].Substring(58, 3);
                        strResult[i] = strVal.Substring(0, strVal.Length - 6);
                        strResult[i] = strResult[i] + "~" + farebasis;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends each remark entry in order and stops at the first one whose reply lacks "*@". That
        /// reply is returned with line breaks, and "SUCCESS" is returned when all pass. Remarks
        /// sent before a failure stay in place, because nothing is undone.
        /// </summary>
        public static string UpdateRemarks(List<string> lstRemarks)
        {
            try
            {
                string strEntry = string.Empty;
                for (int i = 0; i < lstRemarks.Count; i++)
                {
                    strEntry = SendCommandAndGetResult(lstRemarks[i]);
                    if (strEntry.Contains("SINGLE ITEM FIELD"))
                    {
                        // On "SINGLE ITEM FIELD", the method sends "T.@" and then re-sends the
                        // same remark once. The second reply is the one tested.
                        strEntry = SendCommandAndGetResult("T.@");
                        strEntry = SendCommandAndGetResult(lstRemarks[i]);
                    }
                    // "*@" means some display line ended in "*", because SendCommandAndGetResult
                    // puts '@' after each line.
                    if (!strEntry.Contains("*@"))
                    {
                        return strEntry.Replace("@", Environment.NewLine);
                    }
                }
                return "SUCCESS";
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Copies baggage allowances from the *FFALL display onto matching PNRTicket entries, found
        /// by segment number and ticket number. The display is scanned from the bottom up, so
        /// segment lines are gathered into bag before the passenger line above them is reached. bag
        /// keeps growing across the whole scan and is never cleared.
        /// </summary>
        public static void UpdateTktDetails(List<PNRTicket> lstPNRTicket)
        {
            try
            {
                string[] strArrFareFiled;
                string strLine = "";
                string seg = "";
                string bag = "";
                string[] strArrTmpBag;
                int intIndexBG = 0;
                string BGData = SendCommandAndGetResult("*FFALL");
                strArrFareFiled = BGData.Split('@');
                string bag1 = string.Empty;
                //sectorwise loop
                for (int j = strArrFareFiled.Length - 1; j > 0; j--)
                {
                    // Padding to 64 keeps the fixed-column reads in range.
                    strLine = strArrFareFiled[j].ToString().PadRight(64);
                    // A segment line has 'S' at column 1 and a numeric field at columns 2–3.
                    if (strLine.Substring(1, 1) == "S" && IsNumaric(strLine.Substring(2, 2).Trim()))
                    {
                        seg = strArrFareFiled[j].ToString().Trim();
                        // A following line whose columns 1–3 are blank continues the segment. j+1
                        // is always in range because the trailing '@' leaves an empty last element
                        // after the last real line.
                        if (strArrFareFiled[j + 1].ToString().Substring(1, 3).Trim() == "")
                        {
                            seg = seg + " " + strArrFareFiled[j + 1].ToString().Trim();
                        }
                        if (seg.Trim().Length == 0)
                        {
                            seg = strArrFareFiled[j + 2].ToString().Trim();
                        }
                        if (seg.Contains("BG-") || seg.Contains(" B-"))
                        {
                            intIndexBG = seg.IndexOf("BG-");
                            if (intIndexBG > -1)
                            {
                                // The allowance is the three characters after "BG-" or " B-",
                                // trimmed. When both occur, the " B-" value wins. Example: "...
                                // BG-2PC ..." gives "2PC".
                                bag1 = seg.Substring(intIndexBG + 3, 3).Trim();
                            }
                            intIndexBG = seg.IndexOf(" B-");
                            if (intIndexBG > -1)
                            {
                                bag1 = seg.Substring(intIndexBG + 3, 3).Trim();
                            }
                            // Adds an entry such as " 3  BG-2PC#" for a line " S3 ...". The '#'
                            // ends the entry, and characters 1–2 of each entry are read back as
                            // the segment number.
                            bag = bag + " " + strArrFareFiled[j].Substring(2, 2).ToString() + " BG-" + bag1 + "#";
                        }
                    }
                    else if (strLine.Substring(1, 1) == "P" && IsNumaric(strLine.Substring(2, 2).Trim()) && IsNumaric(strLine.Substring(45, 13).Trim()))
                    {
                        // A passenger line has 'P' at column 1, a number at columns 2–3, and 13
                        // numeric characters at column 45, the ticket number. The ticket text runs
                        // from column 45 to the end, trimmed.
                        string strTkt = strLine.Substring(45).Trim();
                        string strSegmentNO = string.Empty;
                        strArrTmpBag = bag.Split('#');
                        PNRTicketSegment objPNRTktSegment = new PNRTicketSegment();
                        //segment wise loop
                        for (int k = 0; k < strArrTmpBag.Length - 1; k++)
                        {
                            strSegmentNO = strArrTmpBag[k].Substring(1, 2).Trim();
                            intIndexBG = seg.IndexOf("BG-");
                            if (intIndexBG > -1)
                            {
                                bag1 = seg.Substring(intIndexBG + 3, 3).Trim();
                            }
                            // Only the first ticket matching both segment and ticket number is
                            // updated. Its OBFee is cleared at the same time.
                            List<PNRTicket> obj1 = lstPNRTicket.FindAll(p => p.SegNo == strSegmentNO && p.TicketNumber == strTkt);
                            if (obj1.Count > 0)
                            {
                                PNRTicket objlstPNRTicket = obj1[0];
                                objlstPNRTicket.Baggage = bag1;
                                objlstPNRTicket.OBFee = "";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }



        }
        /// <summary>
        /// Returns the number of the last FQ or FB header in the *FF display, "0" when no filed
        /// fares exist, and "" when no header is found. TE takes no part.
        /// </summary>
        public static string GetLastFarefiledNo(TerminalEmulationClass TE)
        {
            try
            {
                string fareFiledNo = SendCommandAndGetResult("*FF");
                string[] arrLines = fareFiledNo.Split('@');
                string line = string.Empty;
                string FFNO = string.Empty;
                // The not-exist message is expected on the second line; a reply with no '@' has no
                // index 1 and throws.
                if (arrLines[1].Contains("FILED FARES DO NOT EXIST"))
                {
                    return "0";
                }
                for (int i = arrLines.Length - 1; i > -1; i--)
                {
                    line = arrLines[i].PadRight(64, ' ');
                    // Padding makes the length test always true, so any line starting "FQ" or "FB"
                    // with a numeric columns 2–3 matches. Example: "FQ12 ..." gives "12" and "FQ3
                    // ..." gives "3".
                    if ((line.Length > 2 && line.Substring(0, 2) == "FQ" || line.Substring(0, 2) == "FB")
                        && IsNumaric(line.Substring(2, 2).Trim()))
                    {
                        FFNO = line.Substring(2, 2).Trim();
                        break;
                    }
                }
                return FFNO;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the number of the filed fare that holds ticketNo. The display is scanned
        /// bottom-up; once a line containing the ticket is seen, the next FQ or FB header above it
        /// is returned. fareType receives the character at column 37 of the last ticket line seen.
        /// </summary>
        public static string GetTicketFarefiledNo(string ticketNo, ref string fareType, TerminalEmulationClass TE)
        {

            try
            {
                string fareFiledNo = SendCommandAndGetResult("*FF");
                string[] arrLines = fareFiledNo.Split('@');
                string line = string.Empty;
                string FFNO = string.Empty;
                bool isTktfound = false;
                if (arrLines[1].Contains("FILED FARES DO NOT EXIST"))
                {
                    return "0";
                }
                for (int i = arrLines.Length - 1; i > -1; i--)
                {
                    line = arrLines[i].PadRight(64, ' ');
                    if (line.Contains(ticketNo))
                    {
                        isTktfound = true;
                        // A later match further up overwrites fareType, but the header test stops
                        // the scan at the first header once the ticket has been found.
                        fareType = line.Substring(37, 1);
                    }
                    if ((line.Length > 2 && line.Substring(0, 2) == "FQ" || line.Substring(0, 2) == "FB")
                        && IsNumaric(line.Substring(2, 2).Trim())
                        && isTktfound
                        )
                    {
                        FFNO = line.Substring(2, 2).Trim();
                        break;
                    }
                }
                return FFNO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Finds the ticket number for one passenger inside a single filed fare. The passenger line
        /// is the first line starting "P" whose next character is a digit equal to paxNO. Errors
        /// are shown in a dialog, and "" is returned. TE takes no part.
        /// </summary>
        internal static string GetIssuedTicketNo(string fareFiledNo, string paxNO, TerminalEmulationClass TE)
        {
            try
            {

                string strTkt = string.Empty;
                string result = SendCommandAndGetResult("*FF" + fareFiledNo);
                string[] arrLines = result.Split('@');
                for (int i = 0; i < arrLines.Length - 1; i++)
                {
                    strTkt = arrLines[i].Trim().PadRight(10);
                    // Only the one character after "P" is compared with paxNO.
                    if (strTkt.Trim().Substring(0, 1) == "P" && IsNumaric(strTkt.Trim().Substring(1, 1))
                         && strTkt.Trim().Substring(1, 1) == paxNO)
                    {
                        // When the passenger line is longer than 50 characters, the ticket is its
                        // last token; otherwise it is the last token of the following line.
                        if (strTkt.Length > 50)
                            arrLines = strTkt.Trim().Split(' ');
                        else
                        {
                            arrLines = arrLines[i + 1].Trim().PadRight(10).Trim().Split(' ');
                        }

                        return arrLines[arrLines.Length - 1];
                    }
                }
                return "";
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + "\n" + Ex.StackTrace);
                return "";
            }
        }
        /// <summary>
        /// Reports whether the filed fare holds a "/FEX" entry for this ticket. Removing '@' and
        /// spaces first means an entry broken across lines or spaced out still matches. Errors show
        /// a dialog and return false.
        /// </summary>
        internal static bool isFEXUpdated(string fareFiledNo, string ticketNo, TerminalEmulationClass TE)
        {
            try
            {

                string strTkt = string.Empty;
                string result = SendCommandAndGetResult("*FF" + fareFiledNo);
                result = result.Replace("@", "");
                result = result.Replace(" ", "");
                // A number longer than 13 characters that contains '-' is cut to 13. Example:
                // "1234567890123-45" becomes "1234567890123".
                if (ticketNo.Length > 13 && ticketNo.Contains("-"))
                {
                    ticketNo = ticketNo.Substring(0, 13);
                }
                if (result.Contains("/FEX" + ticketNo))
                {
                    return true;
                }
                return false;

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + "\n" + Ex.StackTrace);
                return false;
            }
        }

        internal static List<Tax> GetFFDetails(string strFareFiledNo, StringBuilder sbFare, StringBuilder sbFareConstruction, FareFiled objFareFiled, List<PNRSegment> lstPNRSegment, string strFareTypeSelected, PNRTicket mPNRTicket)
        {
            //******************************* Getting Tkt Fare - Audit Data, Passenger Data, and Tax Details *****************
            List<Tax> lstTax = new List<Tax>();
            try
            {
                string lastOBF = string.Empty;
                string strLastOBF;
                string result = string.Empty;
                string[] arrResult;
                bool fareExist;
                string tax;
                string[] arrLastOBF;
                string segment = string.Empty;
                // Reset here because the flag is only ever set to true below, by the net-ticket
                // banner.
                objFareFiled.NetTktData = false;
                FPCommandLog(result);
                result = SendCommandAndGetResult("*FF" + strFareFiledNo);
                arrResult = result.Split('@');


                // fareExist is false when the second line reports a missing filed fare, or when
                // the reply has no '@' at all. In both cases a message goes into sbFare and the
                // parsing block is skipped, leaving an empty tax list.
                fareExist = true;
                if (arrResult.Length > 1)
                {
                    if (arrResult[1].Contains("SPECIFIED FILED FARE DOES NOT EXIST") || arrResult[1].Contains("FILED FARES DO NOT EXIST"))
                    {
                        sbFare.Append("SPECIFIED FILED FARE DOES NOT EXIST");
                        fareExist = false;
                    }
                }
                else if (arrResult.Length == 1)
                {
                    sbFare.Append("Problem while retriving fare filed number");
                    fareExist = false;
                }

                tax = string.Empty;


                List<string> lstFareSegment = new List<string>();

                int indexSegment = -1;
                bool isPrivate = false;
                string fareType = string.Empty;
                if (fareExist)
                {
                    // Lines are read up to Length - 2, which leaves out the trailing empty
                    // element. Several branches read arrResult[i + 1] or arrResult[i + 2], which
                    // that empty element keeps in range for the last line.
                    int count = arrResult.Length - 1;
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            lastOBF = arrResult[i];
                            PNRSegment obj = new PNRSegment();
                            if (lastOBF.Trim().Length > 0)
                            {
                                //Fare Construction
                                lastOBF = lastOBF.Trim().PadRight(64);
                                // Every non-blank line is copied into sbFare, padded to 64, and
                                // later stored as FDisplay.
                                sbFare.Append(lastOBF);
                                sbFare.Append(Environment.NewLine);
                                // On an FQ or FB header at least 27 characters long, the last two
                                // characters of its first 27 give the last sector. '.', '-' and
                                // 'S' are blanked out. Example: a first-27 text ending "-S3" has
                                // "S3" as its last two characters, which becomes "3".
                                if (lastOBF.Length > 26 && ((lastOBF.Substring(0, 2) == "FQ" || lastOBF.Substring(0, 2) == "FB") && IsNumaric(lastOBF.Substring(2, 1))))
                                {
                                    //Get Last Sector
                                    strLastOBF = lastOBF.Substring(0, 27).Trim();
                                    if (strLastOBF.Length > 1)
                                    {
                                        strLastOBF = strLastOBF.Substring(strLastOBF.Length - 2).Replace('.', ' ').Replace('-', ' ').Replace('S', ' ').Trim();
                                        objFareFiled.lastSector = strLastOBF.Trim();
                                    }
                                }
                                else if (lastOBF.Trim().Length > 1 && (lastOBF.Trim().Substring(0, 1) == "P" && IsNumaric(lastOBF.Trim().Substring(1, 1))))
                                {
                                    // A passenger line sets isPrivate. Until a FARE line clears
                                    // it, that flag routes later unmatched lines into the fare
                                    // construction.
                                    isPrivate = true;
                                    //check whether fare basis and passenger type truncated . it will not exist in one line
                                    if (arrResult[i + 1].Substring(0, 10).Trim().Length == 0)
                                    {
                                        i++;
                                        sbFare.Append(arrResult[i]);
                                        sbFare.Append(Environment.NewLine);
                                        lastOBF = lastOBF.Trim().PadRight(36) + arrResult[i].Trim();
                                    }
                                    fareType = lastOBF.Trim().Substring(36, 1);
                                    // Fare types "P", "A" and "Z" mark the filed fare as private;
                                    // any other value leaves IsPrivateFare as it was.
                                    if (fareType == "P" || fareType == "A" || fareType == "Z")
                                        objFareFiled.IsPrivateFare = true;
                                }
                                else if (lastOBF.Trim().Length > 1 && (lastOBF.Trim().Substring(0, 1) == "S" && IsNumaric(lastOBF.Trim().Substring(1, 2))))
                                {
                                    // The segment number is the two characters after 'S'.
                                    // long.TryParse accepts trailing whitespace, so "S1 ..."
                                    // passes with "1 ".
                                    segment = lastOBF.Trim().Substring(1, 2);
                                    indexSegment = lstFareSegment.FindIndex(s => s.Contains(segment));
                                    if (indexSegment == -1)
                                    {
                                        lstFareSegment.Add(segment);
                                    }

                                    List<PNRSegment> obj1 = new List<PNRSegment>();

                                    // Segments are matched by number against lstPNRSegment.
                                    // Without a match, obj stays a fresh PNRSegment that is filled
                                    // but never stored.
                                    obj1 = lstPNRSegment.FindAll(t => t.SegmentNumber == Convert.ToInt16(segment));
                                    if (obj1.Count > 0)
                                    {
                                        obj = obj1[0];
                                        obj.SegmentNumber = Convert.ToInt16(lastOBF.Substring(1, 2).Trim());
                                        obj.FareBasis = lastOBF.Substring(8, 17).Trim();
                                        // For carrier "SQ", a trailing "PO" is removed from the
                                        // fare basis. Example: "ABCPO" becomes "ABC".
                                        if (Convert.ToString(obj.Flight) == "SQ" && Convert.ToString(obj.FareBasis).EndsWith("PO"))
                                        {
                                            obj.FareBasis = Convert.ToString(obj.FareBasis).Substring(0, obj.FareBasis.ToString().Trim().Length - 2);
                                        }
                                        // The BG-, NB- and NA- markers are read first; the fixed
                                        // columns on the next three lines then overwrite Baggage,
                                        // NotValidBefore and NotValidAfter.
                                        SetBGNANB(lastOBF, ref obj);
                                        obj.Baggage = lastOBF.Substring(27, 3).Trim();
                                        obj.NotValidBefore = GetDate(lastOBF.Substring(35, 5));
                                        obj.NotValidAfter = GetDate(lastOBF.Substring(45, 5));
                                    }
                                    // The method looks ahead at the next line. When it holds the
                                    // ")»" page marker, i skips two lines, plus one more if that
                                    // line is blank, to reach the continued text. Without the
                                    // marker, i is unchanged and the looked-at line still gets its
                                    // own pass through the loop.
                                    lastOBF = arrResult[i + 1].PadRight(64);
                                    if (lastOBF.Contains(")»"))
                                    {
                                        i += 2;
                                        lastOBF = arrResult[i].PadRight(64);
                                        if (lastOBF.Trim().Length == 0)
                                        {
                                            i++;
                                            lastOBF = arrResult[i].PadRight(64);
                                        }
                                    }

                                    // When no NVA was found and the next line is a continuation
                                    // (blank first five columns) or carries "BG-", the markers are
                                    // read from that line.
                                    if (obj.NotValidAfter == "" && (lastOBF.Substring(0, 5).Trim() == "" || lastOBF.Contains("BG-")))
                                    {
                                        SetBGNANB(lastOBF, ref obj);
                                    }

                                    // Runs on every segment line and copies baggage, arrival,
                                    // equipment and used-sector data onto each change segment from
                                    // the matching PNR segment. A change segment with no match in
                                    // lstPNRSegment is marked as a used sector.
                                    if (mPNRTicket.ChangeSegments != null)
                                    {
                                        List<PNRSegment> lobj = new List<PNRSegment>();
                                        for (int line = 0; line < mPNRTicket.ChangeSegments.Count; line++)
                                        {
                                            lobj = lstPNRSegment.FindAll(t => t.SegmentNumber == mPNRTicket.ChangeSegments[line].SegmentNumber);
                                            if (lobj.Count > 0)
                                            {
                                                mPNRTicket.ChangeSegments[line].Baggage = lobj[0].Baggage;
                                                mPNRTicket.ChangeSegments[line].ArrivalTime = lobj[0].ArrivalTime;
                                                mPNRTicket.ChangeSegments[line].Equipment = lobj[0].Equipment;
                                                mPNRTicket.ChangeSegments[line].ArrivalDate = lobj[0].ArrivalDate;
                                                mPNRTicket.ChangeSegments[line].IsUsedSector = lobj[0].IsUsedSector;
                                            }
                                            else
                                            {
                                                mPNRTicket.ChangeSegments[line].IsUsedSector = true;
                                            }
                                        }
                                    }

                                }
                                else if (lastOBF.Contains("*** NET TICKET DATA EXISTS ***"))
                                {
                                    objFareFiled.NetTktData = true;
                                }
                                else if (lastOBF.Length > 4 && lastOBF.Substring(0, 5) == "FARE " && isPrivate)
                                {
                                    // Example: "FARE AAA100 EQU BBB900" sets BaseFare to "AAA100"
                                    // and its currency to "AAA". Because of "EQU", ITBTCurrency
                                    // becomes "BBB", EQVFareCurrency "AAA", and BaseFare "BBB900".
                                    // Without "EQU", ITBTCurrency is the first three characters of
                                    // token 1. BaseFare keeps its currency prefix.
                                    arrLastOBF = lastOBF.Split(' ');
                                    if (arrLastOBF.Length != 0)
                                    {
                                        objFareFiled.BaseFare = arrLastOBF[1];
                                        objFareFiled.BaseFareCurrency = arrLastOBF[1].PadRight(3).Substring(0, 3);
                                        if (arrLastOBF.Length > 1)
                                        {
                                            if (arrLastOBF[2] == "EQU")
                                            {
                                                objFareFiled.ITBTCurrency = arrLastOBF[3].Substring(0, 3);
                                                objFareFiled.EQVFareCurrency = arrLastOBF[1].Substring(0, 3);
                                                objFareFiled.BaseFare = arrLastOBF[3];
                                            }
                                            else
                                                objFareFiled.ITBTCurrency = arrLastOBF[1].Substring(0, 3);
                                        }
                                    }

                                    if (lastOBF.Contains("TOT "))
                                    {
                                        // The total is everything after "TOT" plus one character,
                                        // trimmed.
                                        int t = lastOBF.IndexOf("TOT");
                                        if (t > -1)
                                        {
                                            objFareFiled.TotalFare = lastOBF.Substring(t + 4).Trim();
                                        }
                                    }
                                    isPrivate = false;
                                }
                                else if (isPrivate && objFareFiled.FareConstruction == null)
                                {
                                    // Only the first construction line reaches this branch,
                                    // because FareConstruction becomes non-null at its end. Later
                                    // unmatched lines while isPrivate is set are only echoed into
                                    // sbFareConstruction.
                                    lastOBF = lastOBF.Trim();
                                    if (i < arrResult.Length - 1)
                                    {
                                        // The next line is merged unless it holds "FARE". It is
                                        // trimmed when it starts with a digit and kept raw
                                        // otherwise, then echoed into sbFare, and i advances past
                                        // it.
                                        if (!arrResult[i + 1].Contains("FARE"))
                                        {
                                            //Support the case of more than one segment with huge amount between segments
                                            if (clsCommon.IsNumaric(arrResult[i + 1].Trim().PadRight(1).Substring(0, 1)))
                                            {
                                                lastOBF = lastOBF.Trim() + arrResult[i + 1].Trim();
                                            }
                                            else
                                            {

                                                lastOBF = lastOBF.Trim() + arrResult[i + 1];
                                            }

                                            sbFare.Append(arrResult[i + 1]);
                                            i++;
                                        }
                                    }
                                    // The line two ahead is also merged when it is not a FARE, TOT
                                    // or TAX line, but i does not advance, so that line is read
                                    // again on a later pass. A TOT on it sets TotalFare.
                                    if (i < arrResult.Length - 2)
                                    {
                                        //equivalent fare may continue on the following line
                                        if (!arrResult[i + 2].Contains("FARE") && !arrResult[i + 2].Contains("TOT ") && !arrResult[i + 2].Contains("TAX"))
                                        {
                                            lastOBF = lastOBF.Trim() + arrResult[i + 2];
                                        }

                                        if (arrResult[i + 2].Contains("TOT "))
                                        {
                                            int t = arrResult[i + 2].IndexOf("TOT");
                                            if (t > -1)
                                            {
                                                objFareFiled.TotalFare = arrResult[i + 2].Substring(t + 4).Trim();
                                            }
                                        }


                                    }
                                    int index = lastOBF.IndexOf("ROE");
                                    if (index > -1)
                                    {
                                        // The rate is the text after "ROE" up to the first space,
                                        // cut further at "TAX". Example: "...ROE83.5 END" gives
                                        // "83.5", and "...ROE83.5TAX..." gives "83.5".
                                        objFareFiled.RateOfExchange = lastOBF.PadRight(60).Substring(index + 3);
                                        index = objFareFiled.RateOfExchange.IndexOf(" ");
                                        if (index > 0)
                                        {
                                            objFareFiled.RateOfExchange = objFareFiled.RateOfExchange.Substring(0, index);
                                        }
                                        if (objFareFiled.RateOfExchange.Contains("TAX"))
                                        {
                                            var strTax = objFareFiled.RateOfExchange.Split(new string[] { "TAX" }, StringSplitOptions.None);
                                            objFareFiled.RateOfExchange = strTax[0].Trim();
                                        }
                                    }
                                    // Rejoins the keywords "NUC" and "END" when a line break has
                                    // split them with a space.
                                    lastOBF = lastOBF.Replace("N UC", "NUC").Replace("NU C", "NUC").Replace("N UC", "NUC").Replace("E ND", "END").Replace("EN D", "END");
                                    objFareFiled.FareConstruction = objFareFiled.FareConstruction + " " + lastOBF;

                                    sbFareConstruction.Append(arrResult[i]);
                                }
                                else if (isPrivate)
                                {
                                    sbFareConstruction.Append(arrResult[i]);

                                }

                                // Lines holding "TAX " are gathered into tax until the gathered
                                // text itself holds "TOT". Lines with "TAX CODE-E3" are left out.
                                if (lastOBF.Contains("TAX "))
                                {
                                    if (!tax.Contains("TOT") && !tax.Contains("TOTAL") && !lastOBF.Contains("TAX CODE-E3"))
                                    {
                                        tax = tax + " " + lastOBF;
                                    }
                                }
                                // A "T " line containing '/' ends the scan. It is merged with the
                                // next line after '»' is removed, and the list of fare segments is
                                // stored. "/TC" anywhere in it sets IsExistTourCode.
                                if (lastOBF.Substring(0, 2) == "T " && lastOBF.Contains("/"))
                                {
                                    if (lastOBF.Contains("/TC"))
                                    {
                                        objFareFiled.IsExistTourCode = true;
                                    }
                                    lastOBF = (lastOBF + arrResult[i + 1].Replace("»", "")).Trim();
                                    objFareFiled.FareSegments = lstFareSegment;
                                    break;
                                }
                            }
                        }
                    }
                    string strPart = string.Empty;
                    if (lastOBF.Length > 1 && lastOBF.Substring(0, 2) == "T ")
                    {
                        // The carrier first comes from the two characters after the first "/C". A
                        // part starting with "C" later in the loop overrides it. Example: "T
                        // S1/CXX/Z5/TCABC" gives carrier "XX", commission "5" and tour code "ABC".
                        objFareFiled.PlattingCarrier = lastOBF.Substring(lastOBF.IndexOf("/C") + 2, 2);
                        string[] TArray = lastOBF.Split('/');
                        for (int i = 0; i < TArray.Length; i++)
                        {
                            // Padding each part to three characters keeps the prefix tests in
                            // range. The Z test is a separate if, so a "Z" part still goes through
                            // the chain that follows.
                            strPart = TArray[i].PadRight(3, ' ');
                            if (strPart.Substring(0, 1) == "Z")
                            {
                                objFareFiled.Commission = strPart.Substring(1).Trim();
                            }
                            if (strPart.Substring(0, 1) == "C")
                            {
                                objFareFiled.PlattingCarrier = strPart.Substring(1);
                            }
                            else if (strPart.Substring(0, 2) == "TC")
                            {
                                objFareFiled.TourCode = strPart.Substring(2);
                            }
                            else if (strPart.Substring(0, 2) == "IT")
                            {
                                objFareFiled.ITFare = strPart.Substring(2);
                            }
                            else if (strPart.Substring(0, 2) == "BT")
                            {
                                objFareFiled.BTFare = strPart.Substring(2);
                            }
                            else if (strPart.Substring(0, 3) == "AI-")
                            {
                                objFareFiled.CarCode = strPart.Substring(3);
                            }
                            else if (strPart.Substring(0, 3) == "VC-")
                            {
                                objFareFiled.ValueCode = strPart.Substring(3);
                            }
                            else if (strPart.Substring(0, 2) == "EB")
                            {
                                // Endorsements are split on '*', and each piece loses its first
                                // two characters. Example: "EBAAA*EBBBB" gives "AAA" and "BBB"; a
                                // third piece, if present, fills Endorsement3.
                                string[] arr = strPart.Split('*');
                                objFareFiled.Endorsement1 = arr[0].Substring(2);
                                if (arr.Length > 1)
                                {
                                    objFareFiled.Endorsement2 = arr[1].Substring(2);
                                }
                                if (arr.Length > 2)
                                {
                                    objFareFiled.Endorsement3 = arr[2].Substring(2);
                                }
                            }

                        }
                    }

                    //Get Taxes
                    string[] arrTax = tax.Split(new string[] { "TAX" }, StringSplitOptions.None);
                    string taxLine = string.Empty;

                    // Part 0 of the split comes before the first "TAX" and is skipped. Each later
                    // part is collapsed to single spaces, and only its first token is used.
                    for (int i = 1; i < arrTax.Length; i++)
                    {
                        taxLine = arrTax[i].Trim();
                        taxLine = (taxLine.Trim()).Replace("  ", " ");
                        while (taxLine.Trim().IndexOf("  ") > -1)
                        {
                            taxLine = taxLine.Trim().Replace("  ", " ");
                        }

                        var arrVal = taxLine.Split(' ');
                        taxLine = arrVal[0];
                        // A first token of "INR" is skipped, but the position counter i still
                        // advances, so TaxPosition can jump.
                        if (taxLine != "INR")
                        {

                            Tax objTax = new Tax();
                            // The code is the last two characters and the amount is the rest.
                            // Example: "123.00YQ" gives code "YQ" and amount "123.00". Replace
                            // removes every copy of the code from the token.
                            objTax.TaxCode = clsCommon.Right(taxLine, 2).Trim();
                            objTax.TaxAmt = taxLine.Replace(objTax.TaxCode, "").Trim();
                            objTax.TaxPosition = i;
                            lstTax.Add(objTax);
                        }

                    }
                    // The same list is stored on objFareFiled and returned; FDisplay receives
                    // everything echoed into sbFare.
                    objFareFiled.lstTax = lstTax;
                    objFareFiled.FDisplay = sbFare.ToString();
                }
            }
            catch
            {
                throw;
            }
            return lstTax;
        }

        /// <summary>
        /// Reads three markers from one line: the baggage code as three characters after "BG-",
        /// not-valid-before as five characters after "NB-", and not-valid-after as five after
        /// "NA-". Both dates pass through GetDate. A missing marker leaves that field unchanged.
        /// </summary>
        private static void SetBGNANB(string lstrLine, ref PNRSegment objPNRSegment)
        {
            try
            {
                int intIndexBG = 0;
                intIndexBG = lstrLine.IndexOf("BG-");
                if (intIndexBG > -1)
                {
                    objPNRSegment.Baggage = lstrLine.Substring(intIndexBG + 3, 3).Trim();
                }
                intIndexBG = lstrLine.IndexOf("NB-");
                if (intIndexBG > -1)
                {
                    objPNRSegment.NotValidBefore = GetDate(lstrLine.Substring(intIndexBG + 3, 5).Trim());
                }
                intIndexBG = lstrLine.IndexOf("NA-");
                if (intIndexBG > -1)
                {
                    objPNRSegment.NotValidAfter = GetDate(lstrLine.Substring(intIndexBG + 3, 5).Trim());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Converts an amount to NUC with an FZI entry and returns the second space-separated token
        /// of the last non-empty line when that line holds "EQU NUC". Otherwise it returns "". TE
        /// takes no part.
        /// </summary>
        public static string ConverteToNuc(string strCurrAmt, TerminalEmulationClass TE)
        {
            try
            {
                string strResult = SendCommandAndGetResult("FZI" + strCurrAmt + "NUC");
                string[] strVal = strResult.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                // RemoveEmptyEntries drops the trailing empty element, so this is the last real
                // line. A reply with no text leaves the array empty, and indexing throws.
                string sResult = strVal[strVal.Length - 1];
                if (sResult.Contains("EQU NUC"))
                {
                    strVal = sResult.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return strVal[1].Trim();
                }

                return "";

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the other overload, but it appends "." and TicketIssueDate to the FZI entry, so
        /// the conversion uses that date.
        /// </summary>
        public static string ConverteToNuc(string strCurrAmt, string TicketIssueDate, TerminalEmulationClass TE)
        {
            try
            {
                string strResult = SendCommandAndGetResult("FZI" + strCurrAmt + "NUC." + TicketIssueDate);
                string[] strVal = strResult.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                string sResult = strVal[strVal.Length - 1];
                if (sResult.Contains("EQU NUC"))
                {
                    strVal = sResult.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return strVal[1].Trim();
                }

                return "";

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Converts an amount with an FZS entry and parses the result as a double in the current
        /// culture. It returns 0, after logging the last line, when the second-to-last line lacks
        /// "EQU ".
        /// </summary>
        public static double ConverteToBaseFareCurrency(string strCurrAmt, string strBaseFareCurrency, string strUserCurrency)
        {
            try
            {
                TerminalEmulationClass TE = new TerminalEmulationClass();

                string strzs = SendCommandAndGetResult("FZS" + strUserCurrency + strCurrAmt + strBaseFareCurrency);
                string[] arrVal = strzs.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                // Reads the second-to-last non-empty line, so a reply with fewer than two lines
                // throws.
                string str = arrVal[arrVal.Length - 2];
                if (str.Contains("EQU "))
                {
                    arrVal = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // The second token loses its first three characters before parsing. Example:
                    // "ABC123.45" gives 123.45.
                    return Convert.ToDouble(arrVal[1].Substring(3).Trim());
                }
                else
                {
                    FPCommandLog(arrVal[arrVal.Length - 1]);
                    return 0;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the given conversion entry and reports through the ref arguments; the return value
        /// is always "". A line with "EQU INR" sets strEQVFare from fifteen characters at column 4
        /// and fills strBaseFare only when it is still "". Any other "EQU " line sets strBaseFare.
        /// Later lines overwrite earlier ones. TE takes no part.
        /// </summary>
        public static string ConverteNucToINR(string strCommand, ref string strBaseFare, ref string strEQVFare, TerminalEmulationClass TE)
        {
            try
            {
                string commResult = SendCommandAndGetResult(strCommand);
                string[] arrLine = commResult.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                string sLine = string.Empty;
                for (int i = 0; i < arrLine.Length; i++)
                {
                    sLine = arrLine[i].PadRight(64);
                    if (sLine.Contains("EQU INR"))
                    {
                        strEQVFare = sLine.Substring(4, 15).Trim();
                        if (strBaseFare == "")
                        {
                            strBaseFare = strEQVFare;
                        }
                    }
                    else if (sLine.Contains("EQU "))
                    {
                        strBaseFare = sLine.Substring(4, 15).Trim();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string GetTicketDetail(string strTicketNo)
        {
            // Returns the ticket display with '@' turned into line breaks, for direct display.
            string result = SendCommandAndGetResult("*TE/" + strTicketNo);
            return result.Replace("@", Environment.NewLine);
        }
        public static string VoidTkt(string strTicketNo,string type="")
        {
            string result = string.Empty;
            // The entry is "TRV" + type + "/" + ticket; the default empty type gives
            // "TRV/<ticket>".
            result = SendCommandAndGetResult("TRV"+type+"/" + strTicketNo);
            return result.Replace("@", Environment.NewLine);
        }
        /// <summary>
        /// Maps each sector number in a fare display to its departure date as ddMMMyy. Rows are
        /// read only after a header line holding FLT, DATE and CTY, and reading stops at a line
        /// starting "FARE". The loop bound also leaves out the last non-empty line.
        /// </summary>
        public static Dictionary<string, string> GetFBSegment(string strResult)
        {
            Dictionary<string, string> objDictionary = new Dictionary<string, string>();
            bool isFaretabExist = false;
            string departureDate = string.Empty;
            string sectorDateNumber = string.Empty;
            string[] arrPax = strResult.Split(new Char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            string strLine = string.Empty;
            StringBuilder allSector = new StringBuilder();
            for (int i = 0; i < arrPax.Length - 1; i++)
            {
                strLine = arrPax[i].PadRight(64);
                if (isFaretabExist)
                {
                    // The key is the last two columns of the padded row and must be numeric; the
                    // date is five characters at column 16, completed by GetDate.
                    sectorDateNumber = strLine.Substring(strLine.Length - 2).Trim();
                    sectorDateNumber = sectorDateNumber.Trim();
                    if (sectorDateNumber != "" && (clsCommon.IsNumaric(sectorDateNumber)))
                    {
                        departureDate = Convert.ToDateTime(GetDate(strLine.Substring(16, 5))).ToString("ddMMMyy");
                        // Dictionary.Add throws if the same sector number appears twice.
                        objDictionary.Add(sectorDateNumber, departureDate);
                    }
                }
                else if (strLine.Contains("FLT") && strLine.Contains("DATE") && strLine.Contains("CTY"))
                {
                    isFaretabExist = true;
                }
                if (strLine.Substring(0, 4) == "FARE")
                {
                    break;
                }
            }
            return objDictionary;
        }
        /// <summary>
        /// Reads one e-ticket display and returns its OPEN coupons as PNRSegment objects.
        /// strticketIssueDate and strPaxType are filled along the way through ref. TE takes no
        /// part.
        /// </summary>
        public static List<PNRSegment> GetTicketSegment(string strTicketNo, List<PNRPax> objlstPNRPax, ref string strticketIssueDate, ref string strPaxType, TerminalEmulationClass TE)
        {
            string strTemp;
            List<PNRSegment> lstTktSegment;
            string tktResult;
            string[] arrResult;
            bool paxNameFound;
            string removeEnd;
            string[] arrTemp;
            int arrTempLength;

            try
            {
                strTemp = string.Empty;
                lstTktSegment = new List<PNRSegment>();
                tktResult = SendCommandAndGetResult("*TE/" + strTicketNo);
                arrResult = tktResult.Split('@');

                string strPaxName = string.Empty;
                paxNameFound = false;
                removeEnd = string.Empty;
                if (arrResult[0].Contains("IGNORE AND RE-ENTER"))
                {
                    MessageBox.Show("IGNORE AND RE-ENTER - *HTE ", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return lstTktSegment;
                }
                if (arrResult[0].Contains("UNABLE TO PROCESS ELECTRONIC TICKET DISPLAY"))
                {
                    MessageBox.Show("UNABLE TO PROCESS ELECTRONIC TICKET DISPLAY", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return lstTktSegment;
                }

                // The second split drops empty parts, and the loop bound also skips the last
                // non-empty line. That keeps arrTemp[i + 1] in range for the look-ahead below.
                arrTemp = tktResult.Split(new Char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                arrTempLength = arrTemp.Length - 1;
                for (int i = 0; i < arrTempLength; i++)
                {
                    strTemp = arrTemp[i].PadRight(64);
                    // Read paxname
                    if (strTemp.Substring(25, 5) == "NAME:")
                    {
                        // The name starts at column 31. strPaxType comes from the first passenger
                        // with an exactly equal name or, failing that, from the first whose name
                        // matches in its first 30 characters.
                        strPaxName = strTemp.Substring(31).Trim();
                        List<PNRPax> objlstPaxTemp = new List<PNRPax>();
                        objlstPaxTemp = objlstPNRPax.Where(p => p.PaxName == strPaxName).ToList();
                        if (objlstPaxTemp.Count > 0)
                        {
                            PNRPax objPNRPax = objlstPaxTemp[0];
                            strPaxType = objPNRPax.PaxType;
                        }
                        else
                        {
                            objlstPaxTemp = objlstPNRPax.Where(p => p.PaxName != null).ToList();
                            if (objlstPaxTemp.Count > 0)
                            {
                                objlstPaxTemp = objlstPaxTemp.Where(p => p.PaxName.ToString().PadRight(30).Substring(0, 30) == strPaxName.PadRight(30).Substring(0, 30)).ToList();
                            }
                            if (objlstPaxTemp.Count > 0)
                            {
                                PNRPax objPNRPax = objlstPaxTemp[0];
                                strPaxType = objPNRPax.PaxType;
                            }
                        }
                    }
                    else if (strTemp.Substring(0, 7) == "ISSUED:")
                    {
                        // The issue date is seven characters at column 8. GetTktDate uses it to
                        // choose the year for coupon dates, so this line must come before the
                        // coupon lines.
                        strticketIssueDate = strTemp.Substring(8, 7);
                    }
                    else if (strTemp.Contains("FARE ") && paxNameFound)
                    {
                        // Once the coupon header has been seen, the first line containing "FARE "
                        // ends parsing.
                        return lstTktSegment;
                    }
                    if (strTemp.Contains("USE  CR"))
                    {
                        // The "USE  CR" header starts the coupon block.
                        paxNameFound = true;
                    }
                    else if (paxNameFound && strTemp.Substring(3, 4) == "OPEN")
                    {

                        // Only coupons with "OPEN" at columns 3–6 are collected. Their columns
                        // are: carrier 8–9, flight 11–14, class 16, date 20–24, cities 26–28 and
                        // 29–31, departure time 34–37, fare basis 42–50 (42–58 for the full
                        // basis), and coupon 61–62.
                        PNRSegment objPNRSegment = new PNRSegment();
                        objPNRSegment.Flight = strTemp.Substring(3 + 5, 2);
                        objPNRSegment.FlightNumber = strTemp.Substring(3 + 5 + 3, 4).Trim();
                        objPNRSegment.SegmentClass = strTemp.Substring(3 + 5 + 3 + 4 + 1, 1).Trim();
                        objPNRSegment.FlightDate = GetTktDate(strTemp.Substring(20, 5).Trim(), strticketIssueDate);
                        objPNRSegment.DepartureAirport = strTemp.Substring(26, 3).Trim();
                        objPNRSegment.ArrivalAirport = strTemp.Substring(29, 3).Trim();
                        objPNRSegment.DepartureTime = strTemp.Substring(34, 4).Trim().Replace("#", "");
                        objPNRSegment.FareBasis = strTemp.Substring(42, 9).Trim();
                        objPNRSegment.FareBasisFull = strTemp.Substring(42, 17).Trim();
                        objPNRSegment.Coupon = strTemp.Substring(61, 2).Trim();
                        removeEnd = arrTemp[i + 1].PadRight(64);
                        // When the next line's first 40 columns are blank, it can carry NVB and
                        // NVA markers, each followed by seven characters resolved against the
                        // issue date.
                        if (removeEnd.Substring(0, 40).Trim().Length == 0)
                        {
                            int indexVal = removeEnd.IndexOf("NVB");
                            if (indexVal > 0)
                            {
                                objPNRSegment.NotValidBefore = GetTktDate(removeEnd.Substring(indexVal + 3, 7), strticketIssueDate);
                            }
                            indexVal = removeEnd.IndexOf("NVA");
                            if (indexVal > 0)
                            {
                                objPNRSegment.NotValidAfter = GetTktDate(removeEnd.Substring(indexVal + 3, 7), strticketIssueDate);
                            }
                        }
                        lstTktSegment.Add(objPNRSegment);
                    }
                }
                return lstTktSegment;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs a fare display for one sector and returns distinct fare bases, each expanded over
        /// the requested segment numbers. The date comes from the ticket's first coupon. A first
        /// coupon marked "USED" adds ".T" plus the issue date and uses "/airline-class"; otherwise
        /// the entry uses "/airline/B-class".
        /// </summary>
        public static List<FareBasis> getFareBasis(PNRTicket pnrTicket, string sector, string airline, string Segclass, List<int> segment)
        {
            string strSector = string.Empty;

            List<FareBasis> fare = new List<FareBasis>();
            FareBasis fb = new FareBasis();

            var segmentsTicket = pnrTicket.PNRAllSegmentList;
            string departuredate = Convert.ToDateTime(segmentsTicket[0].FlightDate).ToString("ddMMMyy");
            string issuedate = Convert.ToDateTime(pnrTicket.TicketIssueDate).ToString("ddMMMyy");
            string depcity = string.Empty;
            if (segmentsTicket[0].Coupon == "USED")
            {
                strSector = "FD" + sector + departuredate + ".T" + issuedate + "/" + airline + "-" + Segclass;
            }
            else
            {
                strSector = "FD" + sector + departuredate + "/" + airline + "/B-" + Segclass;
            }
            depcity = sector;

            string result = SendCommandAndGetResult(strSector);
            string strLine = string.Empty;


            string[] arrResult = result.Split(new Char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            string fbvalue = string.Empty;
            StringBuilder sbline = new StringBuilder();
            List<string> lstfbvalue = new List<string>();
            // The first seven lines are headers and are skipped, and so is the last non-empty
            // line.
            for (int i = 7; i < arrResult.Length - 1; i++)
            {
                strLine = arrResult[i].TrimStart().PadRight(64);
                // A fare row starts with a digit and has non-blank columns 3–4. Rows count only
                // while the most recent sub-header still equals the requested sector.
                if (IsNumaric(strLine.Substring(0, 1).Trim()) && (strLine.Substring(3, 2).Trim().Length > 1))
                {
                    if (depcity == sector)
                    {
                        // The fare basis is eight characters at column 16. Duplicates are kept
                        // only once.
                        fbvalue = strLine.Substring(16, 8).Trim();
                        if (!lstfbvalue.Contains(fbvalue))
                        {
                            lstfbvalue.Add(fbvalue);
                            fb = new FareBasis();
                            for (int j = 0; j < segment.Count; j++)
                            {
                                if (sbline.Length > 0)
                                {
                                    sbline.Append(".");
                                }
                                sbline.Append(segment[j]);
                                sbline.Append("@");
                                sbline.Append(fbvalue);
                            }
                            fb.FB = sbline.ToString();
                            fare.Add(fb);
                        }
                        fbvalue = "";
                        sbline.Length = 0;
                    }
                }
                else
                {
                    // A line with non-blank columns 4–5 is a sub-header, and its trimmed text
                    // becomes depcity. After a sub-header for another city, rows are ignored until
                    // one equal to sector appears again.
                    if (strLine.Substring(4, 2) != "  ")
                    {
                        depcity = strLine.Trim();
                    }
                }
            }

            return fare;
        }

        /// <summary>
        /// Builds PNRTicket objects from the e-ticket display. With no ticket number it reads *HTE;
        /// when that lists several tickets, each is fetched in turn with *TE1, *TE2 and so on. Each
        /// display is parsed line by line by prefix. A ticket is added to the result only when its
        /// RLOC line is reached, and a shallow copy is what gets added. Errors are logged and
        /// rethrown.
        /// </summary>
        public static List<PNRTicket> GetTicketDetails(List<PNRPax> objlstPNRPax, List<PNRSegment> lstHistorySegment, List<PNRSegment> lstItnSegment, string strTicketNo, TerminalEmulationClass TE)
        {
            string tktCommand = string.Empty;
            List<PNRTicket> lstPNRTicket = new List<PNRTicket>();
            List<TktSegmentFB> lstTKTSegmentFB = new List<TktSegmentFB>();
            List<PNRSegment> lstTktSegment = new List<PNRSegment>();
            List<PNRSegment> lstTmpTktSegment = new List<PNRSegment>();
            List<PNRTicket> lstTmpPNRTicket = new List<PNRTicket>();
            List<Tax> lsttax = new List<Tax>();
            Tax objTax = new Tax();
            bool successFlag = true;
            string rLoc = "";
            try
            {
                string result = string.Empty;
                int refundCount = 1;
                string taxDetails;
                if (strTicketNo == "")
                {
                    result = SendCommandAndGetResult("*HTE");
                }
                else
                {
                    if (strTicketNo.Contains("-"))
                    {
                        // A ticket number with '-' loses its last four characters. Example:
                        // "1234567890123-456" becomes "1234567890123".
                        strTicketNo = strTicketNo.Substring(0, strTicketNo.Length - 4);
                    }

                    result = SendCommandAndGetResult("*TE/" + strTicketNo.Replace(" ", ""));
                }

                if (result.Trim().Length == 0)
                {
                    MessageBox.Show(" UNABLE TO RETRIEVE TICKET FROM GD", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return lstPNRTicket;
                }
                // The record locator presence is stored on the first ticket at the end. It stays
                // empty unless an RLOC line is found.
                if (result.Contains("RLOC"))
                {
                    var tempRloc = result.Split(new string[] { "RLOC" }, StringSplitOptions.None);
                    if (tempRloc.Length > 1)
                        rLoc = tempRloc[1].Replace("@", "").Trim();
                }
                string[] arrTkt = result.Split(new Char[] { '@' });
                // The first reply, with line breaks, is kept and stored as TicketImage on the
                // first ticket at the end.
                taxDetails = result.Replace("@", Environment.NewLine);

                if (arrTkt[0].Contains("IGNORE AND RE-ENTER"))
                {
                    MessageBox.Show("IGNORE AND RE-ENTER - *HTE ", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    successFlag = false;
                }
                else if (arrTkt[0].Contains("UNABLE TO PROCESS ELECTRONIC TICKET DISPLAY"))
                {
                    MessageBox.Show("UNABLE TO PROCESS ELECTRONIC TICKET DISPLAY", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    successFlag = false;
                }
                else if (arrTkt[0].Contains("NO RESPONSE FROM VENDOR"))
                {
                    MessageBox.Show("NO RESPONSE FROM VENDOR - *HTE ", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    successFlag = false;
                }
                else if (!arrTkt[0].Contains("TKT:"))
                {
                    // A list reply with more than four parts yields that many minus four tickets.
                    // Example: seven parts mean three tickets.
                    if (arrTkt.Length > 4)
                    {
                        refundCount = arrTkt.Length - 4;
                    }

                }
                if (successFlag)
                {
                    for (int tktCount = 0; tktCount < refundCount; tktCount++)
                    {
                        int taxIndex = 0;
                        int index = 0;
                        PNRTicket objPNRTicket = new PNRTicket();
                        if (!arrTkt[0].Contains("TKT:"))
                        {
                            lstTktSegment.Clear();
                            lstTmpTktSegment.Clear();
                            // Each listed ticket is fetched by its position; an empty reply ends
                            // the method with the tickets collected so far.
                            result = SendCommandAndGetResult("*TE" + (Convert.ToInt16(tktCount) + 1));
                            if (result.Trim().Length == 0)
                            {
                                MessageBox.Show(" UNABLE TO RETRIEVE TICKET FROM GD", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return lstPNRTicket;
                            }
                        }
                        lstTKTSegmentFB.Clear();
                        string strTemp = "";
                        string strFareFiler = "";
                        string strTaxBrkUp = "";
                        double taxcaltotal = 0;
                        string[] lstTkt = result.Split(new Char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                        bool isTaxExist = false;
                        string strFareLadder = "";
                        string strFareAmt = string.Empty;
                        StringBuilder strTicketImage = new StringBuilder();
                        for (int i = 0; i < lstTkt.Length - 1; i++)
                        {
                            strTemp = lstTkt[i].PadRight(64);
                            strTicketImage.Append(strTemp);
                            strTicketImage.Append(Environment.NewLine);
                            // On the TKT: line, the ticket number is twenty characters from column
                            // 5 with spaces removed, and the name is everything from column 30
                            // with spaces removed. The passenger is then matched by exact name,
                            // then by the first 30 characters, then by a name that contains the
                            // ticket name.
                            if (strTemp.Substring(0, 4) == "TKT:")
                            {
                                lsttax.Clear();
                                objPNRTicket.TicketNumber = strTemp.Substring(5, 20).Replace(" ", "");
                                index = strTemp.Substring(30).Length - 1;
                                if (index > -1)
                                {
                                    objPNRTicket.PaxName = strTemp.Substring(30, index + 1).Trim().Replace(" ", "");
                                }
                                else
                                {
                                    objPNRTicket.PaxName = strTemp.Substring(30).Trim().Replace(" ", "");
                                }
                                List<PNRPax> objlstPaxTemp = new List<PNRPax>();

                                objlstPaxTemp = objlstPNRPax.Where(p => p.PaxName == objPNRTicket.PaxName.Trim()).ToList();
                                if (objlstPaxTemp.Count > 0)
                                {
                                    PNRPax objPNRPax = objlstPaxTemp[0];
                                    objPNRTicket.PaxNo = objPNRPax.PaxNumber.Trim();
                                    objPNRTicket.PaxType = objPNRPax.PaxType;
                                }
                                else
                                {
                                    objlstPaxTemp = objlstPNRPax.Where(p => p.PaxName != null).ToList();
                                    if (objlstPaxTemp.Count > 0)
                                    {
                                        objlstPaxTemp = objlstPNRPax.Where(p => p.PaxName.ToString().PadRight(30).Substring(0, 30) == objPNRTicket.PaxName.PadRight(30).Substring(0, 30)).ToList();
                                    }
                                    if (objlstPaxTemp.Count > 0)
                                    {
                                        PNRPax objPNRPax = objlstPaxTemp[0];
                                        objPNRTicket.PaxNo = objPNRPax.PaxNumber.Trim();
                                        objPNRTicket.PaxType = objPNRPax.PaxType;
                                    }
                                    else
                                    {
                                        objlstPaxTemp = objlstPNRPax.Where(p => p.PaxName.Contains(objPNRTicket.PaxName)).ToList();
                                        if (objlstPaxTemp.Count > 0)
                                        {
                                            PNRPax objPNRPax = objlstPaxTemp[0];
                                            objPNRTicket.PaxNo = objPNRPax.PaxNumber.Trim();
                                            objPNRTicket.PaxType = objPNRPax.PaxType;
                                        }
                                    }
                                }
                            }
                            else if (strTemp.Substring(0, 7) == "ISSUED:")
                            {
                                objPNRTicket.TicketIssueDate = Convert.ToDateTime(strTemp.Substring(8, 7)).ToString("dd-MMM-yyyy");
                                // Form of payment from column 29: MS, MISC, CASH/CC or CASH/MISC
                                // give "Miscellaneous", "INV " gives "Invoice", "/MISC" gives
                                // "MR", and any other value is kept trimmed. "CASH/CASH" is first
                                // shortened to "CASH".
                                strFareAmt = strTemp.Substring(29).Trim().Replace("CASH/CASH", "CASH").PadRight(4, ' ');

                                if (strFareAmt.Substring(0, 2) == "MS" || strFareAmt.Substring(0, 4) == "MISC" || strFareAmt.Contains("CASH/CC") || strFareAmt.Contains("CASH/MISC"))
                                {
                                    objPNRTicket.FOP = "Miscellaneous";
                                }
                                else if (strFareAmt.Substring(0, 4) == "INV ")
                                {

                                    objPNRTicket.FOP = "Invoice";
                                }
                                else if (strFareAmt.Contains("/MISC"))
                                {
                                    objPNRTicket.FOP = "MR";
                                }
                                else
                                {
                                    objPNRTicket.FOP = strFareAmt.Trim();
                                }
                            }
                            else if (strTemp.Substring(1, 3) == "CC:")
                            {
                                objPNRTicket.CardNumber = strTemp.Substring(5, 18).Trim();
                            }
                            else if (strTemp.Substring(0, 7) == "PSEUDO:")
                            {
                                // The ticketing PCC is four characters at column 8, and the
                                // plating carrier two at column 31. Coupon lines are parsed only
                                // after TicketPCC is set.
                                objPNRTicket.TicketPCC = strTemp.Substring(8, 4);
                                objPNRTicket.PlattingCarrier = strTemp.Substring(31, 2);
                            }
                            else if (strTemp.Substring(0, 14) == "EXCHANGED FOR:")
                            {
                                objPNRTicket.IsExchange = true;
                                objPNRTicket.OriginalTicket = strTemp.Substring(15).Trim();
                            }
                            else if (strTemp.Length > 4 && strTemp.Substring(0, 5) == "TOTAL")
                            {
                                // When the fourth-from-last line is an exchange line, its text
                                // from column 15 becomes OriginalTktNo. The tax breakup rules
                                // below depend on that field.
                                if (lstTkt[lstTkt.Length - 4].Contains("EXCHANGED FOR:"))
                                {
                                    objPNRTicket.OriginalTktNo = lstTkt[lstTkt.Length - 4].Substring(15).Trim();
                                }
                                if (strFareFiler.Length > 0)
                                {
                                    // Base fare and currency come from the saved FARE line: seven
                                    // characters at column 10 and three at column 5. A base fare
                                    // of "IT" or "BT" also becomes the fare type.
                                    objPNRTicket.BaseFare = strFareFiler.Substring(10, 7).Trim();
                                    objPNRTicket.BaseFareCurrency = strFareFiler.Substring(5, 3).Trim();
                                }
                                objPNRTicket.FareType = "";

                                if (objPNRTicket.BaseFare == "IT" ||
                                    objPNRTicket.BaseFare == "BT")
                                {
                                    objPNRTicket.FareType = objPNRTicket.BaseFare;
                                }
                                // The gross fare is ten characters at column 9, with the
                                // three-character currency at column 6 put in front. An "A" in it
                                // sets AdvanceAmount without the "A". "O ADC" replaces the gross
                                // fare with the base fare.
                                objPNRTicket.GrossFare = strTemp.Substring(9, 10).Trim();
                                if (objPNRTicket.GrossFare.Contains("A"))
                                {
                                    objPNRTicket.AdvanceAmount = objPNRTicket.GrossFare.Replace("A", "");
                                }
                                if (objPNRTicket.GrossFare.Trim() == "O ADC")
                                {

                                    taxcaltotal = 0;
                                    objPNRTicket.GrossFare = objPNRTicket.BaseFare;
                                }
                                objPNRTicket.GrossFare = strTemp.Substring(6, 3) + objPNRTicket.GrossFare;
                                objPNRTicket.OldTaxBreakUp = "";
                                bool xtFound = false;
                                string sTax = string.Empty;
                                string correctTaxAmt = string.Empty;
                                // Taxes come from the saved FARE line split on "TAX". Each part
                                // minus its last two characters is the amount added to
                                // taxcaltotal. Example: " 100.00YQ " gives 100.00. Parts that hold
                                // "FARE" are skipped.
                                string[] taxAmounts = strFareFiler.Split(new string[] { "TAX" }, StringSplitOptions.None);
                                for (int i1 = 1; i1 < taxAmounts.Length; i1++)
                                {
                                    if (taxAmounts[i1].Trim() != "" && !taxAmounts[i1].Contains("FARE"))
                                    {
                                        sTax = taxAmounts[i1].Trim().Substring(0, taxAmounts[i1].Trim().Length - 2);
                                        if (sTax.Contains("."))
                                        {
                                            taxcaltotal = taxcaltotal + Convert.ToDouble(sTax);
                                            // The first decimal amount decides the output pattern:
                                            // clsCommon.GetDecimal's result is used below as "#."
                                            // + pattern for TotalTax.
                                            if (correctTaxAmt.Length == 0)
                                                correctTaxAmt = clsCommon.GetDecimal(sTax);
                                        }
                                        else
                                        {
                                            taxcaltotal = taxcaltotal + Convert.ToInt64(sTax);
                                        }
                                        // Taxes without "XT" are listed in display order, and the
                                        // first three also fill Tax1 through Tax3 with their codes
                                        // and amounts.
                                        if (!taxAmounts[i1].Contains("XT"))
                                        {
                                            taxIndex++;
                                            string temp = taxAmounts[i1].Trim();
                                            objTax = new Tax();
                                            objTax.TaxCode = clsCommon.Right(temp, 2).Trim();
                                            objTax.TaxAmt = temp.Replace(objTax.TaxCode, "").Trim();
                                            objTax.TaxPosition = lsttax.Count + 1;
                                            lsttax.Add(objTax);
                                            if (taxIndex == 1)
                                            {
                                                objPNRTicket.Tax1 = clsCommon.Right(temp, 2).Trim();
                                                objPNRTicket.Tax1Amt = temp.Replace(objPNRTicket.Tax1, "").Trim();
                                            }
                                            else if (taxIndex == 2)
                                            {

                                                objPNRTicket.Tax2 = clsCommon.Right(temp, 2).Trim();
                                                objPNRTicket.Tax2Amt = temp.Replace(objPNRTicket.Tax2, "").Trim();
                                            }
                                            else if (taxIndex == 3)
                                            {
                                                objPNRTicket.Tax3 = clsCommon.Right(temp, 2).Trim();
                                                objPNRTicket.Tax3Amt = temp.Replace(objPNRTicket.Tax3, "").Trim();

                                            }
                                            strTaxBrkUp = strTaxBrkUp + taxAmounts[i1].Replace(" ", "") + Environment.NewLine;
                                        }
                                        else if (taxAmounts[i1].Contains("XT") && !xtFound)
                                        {
                                            xtFound = true;
                                        }
                                        // For an exchange ticket, once XT has been seen, the
                                        // breakup text gathered so far moves to OldTaxBreakUp at
                                        // the XT part. Later parts go to TaxBreakup.
                                        if (taxAmounts[i1].Contains("XT") && objPNRTicket.OriginalTktNo != null && xtFound)
                                        {
                                            objPNRTicket.OldTaxBreakUp = objPNRTicket.OldTaxBreakUp + strTaxBrkUp;
                                            strTaxBrkUp = "";
                                        }
                                        else if (objPNRTicket.OriginalTktNo != null && xtFound)
                                        {
                                            objPNRTicket.TaxBreakup = objPNRTicket.TaxBreakup + Environment.NewLine + strTaxBrkUp;
                                            strTaxBrkUp = "";
                                        }

                                    }

                                }

                                if (correctTaxAmt.Length == 0)
                                    objPNRTicket.TotalTax = Convert.ToString(taxcaltotal);
                                else
                                    objPNRTicket.TotalTax = taxcaltotal.ToString("#." + correctTaxAmt);

                                isTaxExist = true;

                            }
                            else if (strTemp.Length > 3 && strTemp.Substring(0, 4) == "FARE" && string.IsNullOrEmpty(objPNRTicket.BaseFare))
                            {
                                // Only the first FARE line is saved, while BaseFare is still
                                // empty; the TOTAL line reads it.
                                strFareFiler = strTemp;

                            }
                            else if (strTemp.Contains("EQUIV "))
                            {
                                // The original base fare and currency are kept, and the equivalent
                                // becomes the base fare: text from column 11 and currency at
                                // column 6.
                                objPNRTicket.BaseFareOrg = objPNRTicket.BaseFare;
                                objPNRTicket.BaseFareCurrencyOrg = objPNRTicket.BaseFareCurrency;
                                if (strTemp.Length > 10)
                                {
                                    objPNRTicket.BaseFare = strTemp.Substring(11).Trim();
                                }
                                if (strTemp.Length > 5)
                                {
                                    objPNRTicket.BaseFareCurrency = strTemp.Substring(6, 3);
                                }
                            }
                            else if (string.IsNullOrEmpty(objPNRTicket.BaseFare) && objPNRTicket.TicketPCC != null)
                            {
                                // A coupon line is read while BaseFare is still empty and
                                // TicketPCC is set. It needs a digit at column 61 and a column 62
                                // other than "K" or "P". Its columns match those in
                                // GetTicketSegment.
                                int trvCnt = 0;
                                string strFareAudit1 = strTemp.Substring(62, 1);
                                if (strTemp.Length > 60 &&
                                    IsNumaric(strTemp.Substring(61, 1)) &&

                                    strFareAudit1 != "K" &&
                                    strFareAudit1 != "P")

                                {
                                    string strCoupon = strTemp.Substring(3, 4);
                                    objPNRTicket.Coupon = strCoupon;
                                    objPNRTicket.Flight = strTemp.Substring(8, 2);
                                    objPNRTicket.FlightNumber = strTemp.Substring(11, 4).Trim().PadLeft(4, '0');
                                    objPNRTicket.SegmentClass = strTemp.Substring(17, 1).Trim();
                                    objPNRTicket.FlightDate = GetTktDate(strTemp.Substring(20, 5).Trim(), objPNRTicket.TicketIssueDate);
                                    objPNRTicket.DepartureAirport = strTemp.Substring(26, 3).Trim();
                                    objPNRTicket.ArrivalAirport = strTemp.Substring(29, 3).Trim();
                                    objPNRTicket.DepartureTime = strTemp.Substring(34, 4).Trim().Replace("#", "");
                                    objPNRTicket.FareBasis = strTemp.Substring(42, 9).Trim();
                                    objPNRTicket.FareBasisFull = strTemp.Substring(42, 17).Trim();
                                    // For carrier "SQ", a trailing "PO" is removed from both
                                    // fare-basis fields. Example: "ABCPO" becomes "ABC".
                                    if (Convert.ToString(objPNRTicket.Flight) == "SQ" && Convert.ToString(objPNRTicket.FareBasis).EndsWith("PO"))
                                    {
                                        objPNRTicket.FareBasis = Convert.ToString(objPNRTicket.FareBasis).Substring(0, objPNRTicket.FareBasis.ToString().Trim().Length - 2);
                                    }
                                    if (Convert.ToString(objPNRTicket.Flight) == "SQ" && Convert.ToString(objPNRTicket.FareBasisFull).EndsWith("PO"))
                                    {
                                        objPNRTicket.FareBasisFull = Convert.ToString(objPNRTicket.FareBasisFull).Substring(0, objPNRTicket.FareBasisFull.ToString().Trim().Length - 2);
                                    }
                                    if (Convert.ToString(objPNRTicket.Flight) == "SQ" && Convert.ToString(objPNRTicket.FareBasis).EndsWith("PO"))
                                    {
                                        objPNRTicket.FareBasis = Convert.ToString(objPNRTicket.FareBasis).Substring(0, objPNRTicket.FareBasis.ToString().Trim().Length - 2);
                                    }
                                    if (Convert.ToString(objPNRTicket.Flight) == "SQ" && Convert.ToString(objPNRTicket.FareBasisFull).EndsWith("PO"))
                                    {
                                        objPNRTicket.FareBasisFull = Convert.ToString(objPNRTicket.FareBasisFull).Substring(0, objPNRTicket.FareBasisFull.ToString().Trim().Length - 2);
                                    }
                                    // The short fare basis is cut at its first '/'. A "/CH" or
                                    // "/IN" in the full basis then sets the passenger type to CHD
                                    // or INF, overriding the name match.
                                    index = objPNRTicket.FareBasis.IndexOf("/");
                                    if (index > 0)
                                    {
                                        objPNRTicket.FareBasis = objPNRTicket.FareBasis.Substring(0, index);
                                    }
                                    if (!string.IsNullOrWhiteSpace(objPNRTicket.FareBasisFull) && objPNRTicket.FareBasisFull.Contains("/CH"))
                                    {
                                        objPNRTicket.PaxType = "CHD";
                                    }
                                    else if (!string.IsNullOrWhiteSpace(objPNRTicket.FareBasisFull) && objPNRTicket.FareBasisFull.Contains("/IN"))
                                    {
                                        objPNRTicket.PaxType = "INF";
                                    }
                                    // The segment number is matched in three steps: an itinerary
                                    // segment with the same flight, number, class, date and
                                    // cities; then a history segment compared on the day-month
                                    // part of the date, which also marks the coupon as a used
                                    // sector; then an itinerary segment with the same carrier,
                                    // class and cities only.
                                    List<PNRSegment> obj1 = lstItnSegment.FindAll(s => s.Flight == objPNRTicket.Flight && (s.FlightNumber.PadLeft(4, '0') == objPNRTicket.FlightNumber.PadLeft(4, '0')) && s.SegmentClass == objPNRTicket.SegmentClass && s.FlightDate == objPNRTicket.FlightDate && s.DepartureAirport == objPNRTicket.DepartureAirport && s.ArrivalAirport == objPNRTicket.ArrivalAirport);
                                    if (obj1.Count > 0)
                                    {
                                        objPNRTicket.SegmentNumber = obj1[0].SegmentNumber;
                                    }
                                    else
                                    {
                                        obj1 = lstHistorySegment.FindAll(s => s.Flight == objPNRTicket.Flight && (s.FlightNumber.PadLeft(4, '0') == objPNRTicket.FlightNumber.PadLeft(4, '0')) && s.SegmentClass == objPNRTicket.SegmentClass && s.FlightDate.Substring(0, 6).Replace("-", "").ToUpper() == objPNRTicket.FlightDate.Substring(0, 6).Replace("-", "").ToUpper() && s.DepartureAirport == objPNRTicket.DepartureAirport && s.ArrivalAirport == objPNRTicket.ArrivalAirport);
                                        if (obj1.Count > 0)
                                        {
                                            objPNRTicket.SegmentNumber = obj1[0].SegmentNumber;
                                            objPNRTicket.IsUsedSector = true;
                                        }
                                        else
                                        {
                                            obj1 = lstItnSegment.FindAll(s => s.Flight == objPNRTicket.Flight && s.SegmentClass == objPNRTicket.SegmentClass && s.DepartureAirport == objPNRTicket.DepartureAirport && s.ArrivalAirport == objPNRTicket.ArrivalAirport);
                                            if (obj1.Count > 0)
                                            {
                                                objPNRTicket.SegmentNumber = obj1[0].SegmentNumber;
                                            }

                                        }
                                    }
                                    PNRSegment objPNRSegment = new PNRSegment();
                                    objPNRSegment.Flight = objPNRTicket.Flight;
                                    objPNRSegment.Coupon = objPNRTicket.Coupon;
                                    objPNRSegment.FlightNumber = objPNRTicket.FlightNumber;
                                    objPNRSegment.SegmentClass = objPNRTicket.SegmentClass;
                                    objPNRSegment.FlightDate = objPNRTicket.FlightDate;
                                    objPNRSegment.DepartureAirport = objPNRTicket.DepartureAirport;
                                    objPNRSegment.ArrivalAirport = objPNRTicket.ArrivalAirport;
                                    objPNRSegment.DepartureTime = objPNRTicket.DepartureTime;
                                    objPNRSegment.FareBasis = objPNRTicket.FareBasis;
                                    objPNRSegment.FareBasisFull = objPNRTicket.FareBasisFull;
                                    // These "first" fields are set once, from the first coupon
                                    // parsed.
                                    if (objPNRTicket.Origin == null)
                                        objPNRTicket.Origin = objPNRTicket.DepartureAirport;

                                    if (objPNRTicket.FirstDepartureDate == null)
                                        objPNRTicket.FirstDepartureDate = objPNRTicket.FlightDate;

                                    if (objPNRTicket.FirstArrivalAirport == null)
                                        objPNRTicket.FirstArrivalAirport = objPNRTicket.ArrivalAirport;

                                    if (objPNRTicket.FirstDepartureAirport == null)
                                        objPNRTicket.FirstDepartureAirport = objPNRTicket.DepartureAirport;

                                    if (objPNRTicket.FirstAirline == null)
                                        objPNRTicket.FirstAirline = objPNRTicket.Flight;
                                    // NVB and NVA here take five characters after each marker on
                                    // the next line and use GetBookingDate, which places the date
                                    // in the past. The TktSegmentFB values below use GetTktDate
                                    // instead.
                                    string remRVB = lstTkt[i + 1];
                                    index = remRVB.IndexOf("NVB");
                                    if (index > 0)
                                        objPNRSegment.NotValidBefore = GetBookingDate(remRVB.Substring(index + 3, 5));
                                    index = remRVB.IndexOf("NVA");
                                    if (index > 0)
                                        objPNRSegment.NotValidAfter = GetBookingDate(remRVB.Substring(index + 3, 5));
                                    objPNRSegment.SegmentNumber = objPNRTicket.SegmentNumber;
                                    if (objPNRTicket.Segment == null)
                                    {
                                        // Segment holds one text line per coupon: coupon, cities,
                                        // date and flight, each ended by "\n".
                                        objPNRTicket.Segment = strCoupon + "  " + objPNRTicket.DepartureAirport + " " + objPNRTicket.ArrivalAirport + "/" + objPNRTicket.FlightDate + "/" + objPNRTicket.Flight + " " + objPNRTicket.FlightNumber + "\n";
                                    }
                                    else
                                    {
                                        objPNRTicket.Segment = objPNRTicket.Segment + strCoupon + "  " + objPNRTicket.DepartureAirport + " " + objPNRTicket.ArrivalAirport + "/" + objPNRTicket.FlightDate + "/" + objPNRTicket.Flight + " " + objPNRTicket.FlightNumber + "\n";
                                    }
                                    objPNRTicket.FBList = objPNRTicket.FBList + "~" + objPNRTicket.FareBasisFull;
                                    // A coupon goes into PNRSegmentList only if one of the match
                                    // steps found a segment; PNRAllSegmentList receives every
                                    // coupon.
                                    if (obj1.Count > 0)
                                    {
                                        lstTktSegment.Add(objPNRSegment);
                                    }
                                    lstTmpTktSegment.Add(objPNRSegment);
                                    //for SegmentFareAndNVA
                                    TktSegmentFB objTktseg;
                                    objTktseg = new TktSegmentFB();
                                    objTktseg.SegNo = Convert.ToString(trvCnt);
                                    objTktseg.FareBasis = strTemp.Substring(42, 10);
                                    if (Convert.ToString(objPNRTicket.Flight) == "SQ" && Convert.ToString(objTktseg.FareBasis).Trim().EndsWith("PO"))
                                    {
                                        objTktseg.FareBasis = Convert.ToString(objTktseg.FareBasis).Substring(0, objTktseg.FareBasis.Trim().ToString().Length - 2);
                                    }

                                    // When the second-to-last line starts with "RLOC", its last
                                    // token becomes AirlinePNR and its third token fills the other
                                    // PNR field. The RLOC line below overwrites AirlinePNR again.
                                    string[] remarksVal = lstTkt[lstTkt.Length - 2].Trim().Split(' ');
                                    if (remarksVal[0].ToString().Contains("RLOC"))
                                    {

                                        objPNRTicket.AirlinePNR = remarksVal[remarksVal.Length - 1].ToString();
                                        if (remarksVal.Length > 1)
                                        {
                                            objPNRTicket.GalileoPNR = remarksVal[2].ToString();
                                        }

                                    }
                                    // NVA and NVB are read from the next line, or from the line
                                    // after it when the next is blank: eight characters at column
                                    // 54 for NVA and five at column 45 for NVB.
                                    strTemp = lstTkt[i + 1].PadRight(64);
                                    if (strTemp.Trim().Length == 0)
                                    {
                                        strTemp = lstTkt[i + 2].PadRight(64);
                                    }
                                    if (strTemp.Contains("NVA") || strTemp.Contains("NVB"))
                                    {
                                        if (strTemp.Contains("NVA"))
                                        {
                                            objTktseg.NVA = GetTktDate(strTemp.Substring(54, 8), objPNRTicket.TicketIssueDate);
                                        }

                                        if (strTemp.Contains("NVB"))
                                        {
                                            objTktseg.NVB = GetTktDate(strTemp.Substring(45, 5), objPNRTicket.TicketIssueDate);
                                        }
                                    }
                                    lstTKTSegmentFB.Add(objTktseg);
                                }


                            }
                            else if ((objPNRTicket.Endorsement == null && objPNRTicket.TotalTax != null) && !strTemp.Contains("EQUIV INR"))
                            {
                                // After TOTAL has set TotalTax, the first line that is not an
                                // "EQUIV INR" line becomes the endorsement from column 3, unless a
                                // NONENDORSABLE line set it first.
                                objPNRTicket.Endorsement = strTemp.Substring(3).Trim();
                            }
                            else if (objPNRTicket.Endorsement == null && strTemp.Contains("NONENDORSABLE"))
                            {
                                objPNRTicket.Endorsement = "NONENDORSABLE";
                            }
                            else if ((strTemp.Substring(0, 2).Trim() == "" || strTemp.Contains("EXCHANGED FOR:")) || strTemp.Contains("ORIGINAL ISSUE:"))
                            {
                                //no action
                            }
                            else if (strTemp.Substring(0, 9).Trim() == "TOUR CODE")
                            {
                                objPNRTicket.TourCode = strTemp.Substring(10).Trim();
                            }
                            else if (strTemp.Substring(0, 4) == "RLOC")
                            {
                                string taxBreakupList = string.Empty;
                                // The RLOC line completes the ticket: the ticket image, fare
                                // ladder and tax lists are stored, and a shallow copy is added to
                                // the result.
                                objPNRTicket.TktLine = strTicketImage.ToString();
                                // The ladder is split at "XT " (or at "XT" when that gives one
                                // part). The text before it is the fare ladder, cut again at "ROE"
                                // to separate the rate of exchange.
                                var retFareList = strFareLadder.Split(new string[] { "XT " }, StringSplitOptions.None);
                                objPNRTicket.FareLadder = retFareList[0];
                                objPNRTicket.FareLadderFull = strFareLadder;
                                if (retFareList[0].Contains("ROE"))
                                {
                                    var retAFareList = retFareList[0].Split(new string[] { "ROE" }, StringSplitOptions.None);
                                    objPNRTicket.FareLadder = retAFareList[0];
                                    objPNRTicket.RateOfExchange = retAFareList[1].Replace("ROE", "");


                                }
                                List<Tax> lstTax2 = new List<Tax>(lsttax);
                                List<Tax> lstTax3 = new List<Tax>(lsttax);

                                string STx = string.Empty;
                                if (retFareList.Length == 1)
                                {
                                    retFareList = strFareLadder.Split(new string[] { "XT" }, StringSplitOptions.None);
                                }
                                if (retFareList.Length > 1)
                                {
                                    // A null clsCommon.glbCurrency is set to "INR" here, which
                                    // changes the shared global for every later caller.
                                    if (clsCommon.glbCurrency == null)
                                    {
                                        clsCommon.glbCurrency = "INR";
                                    }
                                    STx = retFareList[1].Replace(clsCommon.glbCurrency, "");
                                    // For an exchange ticket, TaxListWithoutPD is built from the
                                    // XT text cut at its first "PD". TaxList always uses the whole
                                    // text with "PD" removed.
                                    if (objPNRTicket.IsExchange)
                                    {
                                        index = STx.IndexOf("PD");
                                        if (index > 0)
                                        {
                                            STx = STx.Substring(0, index);
                                        }
                                        lstTax3 = GetTaxList(STx, strFareLadder, objPNRTicket, lstTax3);
                                        STx = retFareList[1].Replace(clsCommon.glbCurrency, "");
                                        STx = STx.Replace("PD", "");
                                    }
                                    else
                                    {
                                        lstTax3 = GetTaxList(STx, strFareLadder, objPNRTicket, lstTax3);
                                    }
                                    lstTax2 = GetTaxList(STx, strFareLadder, objPNRTicket, lstTax2);
                                }

                                objPNRTicket.TaxBreakup = objPNRTicket.TaxBreakup + strTaxBrkUp.Trim() + Environment.NewLine + taxBreakupList;
                                string[] fp = strTemp.Trim().Split(' ');
                                objPNRTicket.AirlinePNR = fp[fp.Length - 1].ToString();
                                objPNRTicket.PNRSegmentList = lstTktSegment;
                                objPNRTicket.PNRAllSegmentList = lstTmpTktSegment;
                                objPNRTicket.TaxList = lstTax2;
                                objPNRTicket.TaxListWithoutPD = lstTax3;

                                string tktPCC = objPNRTicket.TicketPCC;
                                string galileoPCC = Convert.ToString(objPNRTicket.GalileoPNR);
                                int tktPcc;
                                bool isNumeric = int.TryParse(tktPCC, out tktPcc);
                                // GDSTYPE is set to "OtherGDS" only when no RLOC-derived PNR was
                                // found; otherwise it keeps whatever value it had.
                                if (string.IsNullOrEmpty(galileoPCC))
                                {
                                    objPNRTicket.GDSTYPE = "OtherGDS";
                                }
                                PNRTicket objPNRTicketTemp = objPNRTicket.ShallowCopy();
                                lstPNRTicket.Add(objPNRTicketTemp);
                            }
                            else if (isTaxExist && !strTemp.Contains("EQUIV"))
                            {
                                // After TOTAL, lines without "EQUIV" build the fare ladder. A line
                                // exactly 50 characters long when trimmed gets a trailing space
                                // before the next is joined, and " X T " is rejoined as " XT".
                                if (strTemp.Trim().Length == 50)
                                {
                                    strFareLadder = strFareLadder + strTemp.TrimEnd() + " ";
                                }
                                else
                                {
                                    strFareLadder = strFareLadder + strTemp.TrimEnd();
                                }
                                strFareLadder = strFareLadder.Replace(" X T ", " XT");
                            }
                        }
                    }

                }
                if (lstPNRTicket.Count > 0)
                {
                    // Only the first ticket carries the full initial reply and the RLOC flag.
                    lstPNRTicket[0].TicketImage = taxDetails;
                    lstPNRTicket[0].IsRLOCExist = !(rLoc == "");
                }

            }
            catch (Exception ex)
            {
                clsCommon.ErrLog("exception in  GetTicketDetails()" + ex.ToString());
                throw;
            }
            return lstPNRTicket;
        }

        /// <summary>
        /// Appends taxes parsed from compact text to lstTax. After spaces and "PD" are removed, the
        /// regex yields alternating amount and code tokens. A one-letter code takes the first
        /// character of the next token as its second character, and that character is then dropped
        /// from the next amount. Example: "100.00E350.00YQ" yields E3 100.00 and YQ 50.00. Parsing
        /// stops after an XF tax has been added.
        /// </summary>
        private static List<Tax> GetTaxList(string STx, string strFareLadder, PNRTicket objPNRTicket, List<Tax> lstTax)
        {
            try
            {
                Tax objTax;
                objTax = new Tax();
                string charValue = string.Empty;
                string value = string.Empty;
                STx = STx.Replace(" ", "");
                STx = STx.Replace("PD", "");
                Match varMatch;
                // A token is either a run of digits and '.' or a run of capitals; the shared
                // currency code is removed first.
                varMatch = Regex.Match(STx.Replace(clsCommon.glbCurrency, ""), "([\\.0-9]+|[A-Z]+)");
                bool isneg = false;
                int iNoTax = 0; // No Of Tax for Check the ticket
                while (varMatch.Success)
                {
                    if (objTax.TaxCode != null && objTax.TaxCode.Contains("XF"))
                        break;
                    if (!isneg)
                    {
                        value = varMatch.ToString();
                    }
                    else
                    {
                        value = varMatch.ToString().Substring(1);
                        isneg = false;
                    }
                    varMatch = varMatch.NextMatch();
                    charValue = varMatch.ToString();
                    // A single-letter code is completed from the next token, and isneg tells the
                    // next pass to drop that token's first character.
                    if (charValue.Length == 1)
                    {
                        varMatch = varMatch.NextMatch();
                        // For an exchange ticket, a lone "X" at the very end is read as "XT".
                        if (varMatch.ToString().Length == 0 && charValue == "X" && objPNRTicket.IsExchange)
                        {
                            charValue = charValue + "T";
                        }
                        else
                        {
                            charValue = charValue + varMatch.ToString().Substring(0, 1);
                        }

                        isneg = true;
                    }
                    else
                    {
                        varMatch = varMatch.NextMatch();
                    }
                    // When no code follows an amount, the amount is still recorded as XT if the
                    // fare ladder shows it directly followed by "XT".
                    if (charValue == "" && value != "" && strFareLadder.Contains(value + "XT"))
                    {
                        charValue = "XT";
                    }
                    // Only codes of at least two letters are stored, cut to two characters, with
                    // TaxPosition continuing from the list's current count.
                    if (charValue.Length > 1)
                    {
                        iNoTax += 1;
                        objTax = new Tax();
                        objTax.TaxCode = charValue.Substring(0, 2);
                        objTax.TaxAmt = value;
                        objTax.TaxPosition = lstTax.Count + 1;
                        lstTax.Add(objTax);
                    }
                }
                return lstTax;
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Returns the last word of the second line of the ".CD" city display, taken as the
        /// country. "UNITED ARAB EMIRATES" is returned whole because it spans several words. A
        /// reply with no '@' has no second line and throws.
        /// </summary>
        public string GetCountry(string strCity)
        {
            try
            {
                string result = SendCommandAndGetResult(".CD " + strCity);
                string[] arrCity = result.Split('@');
                string strCon = string.Empty;
                if (arrCity.Length != 0)
                {
                    strCon = arrCity[1];
                    string[] arrCon = strCon.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strCon.Contains("UNITED ARAB EMIRATES"))
                    {
                        return "UNITED ARAB EMIRATES";
                    }
                    else
                        return arrCon[arrCon.Length - 1];
                }
                return "";
            }
            catch
            {
                throw;
            }
        }

        public string GetCity()
        {
            try
            {
                string result;
                string xmlLine = string.Empty;

                result = SendCommandAndGetResult("@LT");
                // The raw reply goes to the error log on every call.
                clsCommon.ErrLog(result);
                if (result.Contains("*GALILEO*"))
                {
                    result = SendCommandAndGetResult("@LT");
                }
                if (result.IndexOf("SIGN IN") > -1)
                {
                    MessageBox.Show("Sign In", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Application.Exit();
                }
                string[] arrResult = result.Split('@');
                xmlLine = arrResult[0];
                return xmlLine.Substring(14, 3);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return "";
            }
            finally
            {
            }
        }
        /// <summary>
        /// Fills city, sign-on and current PCC from the first "ACTIVE" line of the OP/W* display.
        /// On "SIGN IN" it shows a dialog and leaves the ref values unchanged. Each PCC branch
        /// writes a numbered trace to the command log.
        /// </summary>
        public void GetSignOnAndCity(ref string strCity, ref string strSignON, ref string strCurrentPCC)
        {
            try
            {
                string result;
                result = SendCommandAndGetResult("OP/W*");

                if (result.IndexOf("SIGN IN") > -1)
                {
                    MessageBox.Show("Sign In", clsCommon.GlbStrApp, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                string[] arrVal = result.Split('@');

                string line = string.Empty;
                for (int i = 1; i < arrVal.Length; i++)
                {
                    // "/ " is collapsed to "/" so a split PCC field stays one token.
                    line = arrVal[i].Replace("/ ", "/");
                    if (line.Contains("ACTIVE"))
                    {
                        string[] arrsplit = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // The city is the first three characters of token 0, and the sign-on is
                        // token 1.
                        strCity = arrsplit[0].Substring(0, 3);
                        strSignON = arrsplit[1];
                        if (arrsplit.Length > 2)
                        {
                            strCurrentPCC = arrsplit[2];
                            // Case 1: a token such as "AG/ABCD" loses '/' and spaces, giving
                            // "AGABCD", and then its first two characters, giving "ABCD".
                            if (strCurrentPCC.Contains("AG/") && strCurrentPCC.Trim().Length > 3)
                            {
                                strCurrentPCC = strCurrentPCC.Replace("/", "").Replace(" ", "").Substring(2);
                                FPCommandLog("1-" + strCurrentPCC);
                            }
                            else if (strCurrentPCC.Length > 2 && strCurrentPCC.Substring(2, 1) == "/")
                            {
                                // Case 2: a '/' at column 2, as in "XY/ABCD", drops the first
                                // three characters, giving "ABCD".
                                strCurrentPCC = strCurrentPCC.Substring(3);
                                FPCommandLog("2-" + strCurrentPCC);
                            }
                            else
                            {
                                FPCommandLog("3-" + arrsplit[0]);
                                // Otherwise, when token 0 ends with '/', token 1 is the PCC. When
                                // it does not, the PCC is the part after the first '/' of token 0.
                                if (arrsplit[0].Substring(arrsplit[0].Length - 1) == "/")
                                {
                                    strCurrentPCC = arrsplit[1].Trim();
                                    FPCommandLog("4-" + strCurrentPCC);
                                }
                                else
                                {
                                    arrsplit = arrsplit[0].Split('/');
                                    if (arrsplit.Length != 0)
                                    {
                                        strCurrentPCC = arrsplit[1].Trim();
                                        FPCommandLog("5-" + strCurrentPCC);
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            {
                clsCommon.ErrLog("Step 23 (f) in catch GetSignOnAndCity() ");
                throw;
            }
            finally
            {
            }
        }
        private static string[] SplitWords(string s)
        {
            // Splits on runs of non-word characters; a leading or trailing separator gives an
            // empty first or last entry.
            return System.Text.RegularExpressions.Regex.Split(s, @"\W+");
        }

        internal static bool NumericChar(string strChar)
        {
            // Tests whether strChar occurs in "0123456789" as a substring, so "" and runs such as
            // "345" also return true.
            if ("0123456789".IndexOf(strChar) > -1)
                return true; else return false;
        }
        private static bool AlphaChar(string strChar)
        {
            // The same substring test against "A" to "Z": "" and runs such as "DEF" return true,
            // and lower-case letters return false.
            if ("ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(strChar) > -1)
                return true; else return false;
        }

        /// <summary>
        /// Returns 38 characters from column 10 of the line following the dashed header in the FDC*
        /// display for one fare line, or "" when there is no header. The header must not be the
        /// last line before the trailing element.
        /// </summary>
        internal static string GetFareType(int lineNo)
        {
            string result = SendCommandAndGetResult("FDC*" + lineNo.ToString());
            string strLine = string.Empty;
            string[] arrLines = result.Split('@');
            for (int i = 0; i < arrLines.Length - 1; i++)
            {
                strLine = arrLines[i];
                if (strLine.Contains("--------  ----------------------"))
                {
                    return arrLines[i + 1].Substring(10, 38);
                }
            }
            return "";
        }

        /// <summary>
        /// Fills car code, value code, tour code and commission from the net-ticket display for one
        /// filed fare. Only lines between the audit-data header and the passenger-data header are
        /// read. A commission that clsCommon.IsNumaric rejects is cleared to "".
        /// </summary>
        internal static void GetNetTktData(FareFiled farefile)
        {
            bool isResultRead = false;
            string result = SendCommandAndGetResult("*NTD" + farefile.FareFiledNo + "/D");
            if (!result.Contains("NET TICKET DATA DOES NOT EXIST"))
            {
                string strLine = string.Empty;
                string[] arrLines = result.Split('@');
                for (int i = 0; i < arrLines.Length - 1; i++)
                {
                    strLine = arrLines[i].Trim().PadRight(64);
                    if (strLine.Contains("* TKT FARE - AUDIT DATA"))
                    {
                        isResultRead = true;
                    }
                    else if (isResultRead && strLine.Contains("CAR CODE:"))
                    {
                        // Each value is the text after its label, using the label's fixed length
                        // as the offset.
                        farefile.CarCode = strLine.Substring(10).Trim();
                    }
                    else if (isResultRead && strLine.Contains("VALUE CODE:"))
                    {
                        farefile.ValueCode = strLine.Substring(11).Trim();
                    }
                    else if (isResultRead && strLine.Contains("TOUR CODE:"))
                    {
                        farefile.TourCode = strLine.Substring(10).Trim();
                    }
                    else if (isResultRead && strLine.Contains("COMMISSION:"))
                    {
                        farefile.Commission = strLine.Substring(12).Trim();
                        if (!clsCommon.IsNumaric(farefile.Commission))
                        {
                            farefile.Commission = "";
                        }
                    }
                    else if ((strLine.Contains("* TKT FARE - PASSENGER DATA")))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds details from the filed-fare display to the tickets in lstPNRTicket. A "T S" or "T
        /// P" line applies what was gathered above it to the ticket whose first 13 characters
        /// match: fare build type, FQ passenger type, base fare for IT and BT tickets, account
        /// code, FOP and an expanded XT tax list. isTktFound becomes true when any ticket is
        /// updated.
        /// </summary>
        internal static void GetFopHFF(List<PNRTicket> lstPNRTicket, string FFCommand, ref bool isTktFound)
        {
            try
            {
                if (lstPNRTicket.Count > 0)
                {
                    string tktNumber = string.Empty;
                    string result = SendCommandAndGetResult("*" + FFCommand);
                    if (result.Length > 0)
                    {
                        string[] strArrLines = result.Split('@');
                        string strResult = "";
                        string[] arrline;
                        string strAccountCode = string.Empty;
                        string strAccountCodeHAP = string.Empty;
                        string FareType = string.Empty;
                        string baseFare = string.Empty;
                        string baseFareCurr = string.Empty;
                        string totalTax = string.Empty;
                        bool isFareRead = false;
                        string[] arrpcc;
                        string[] arrfop = new string[0];
                        string paxType = string.Empty;
                        isTktFound = false;
                        int lineCount = strArrLines.Length;
                        for (int i = 0; i < lineCount; i++)
                        {
                            strResult = strArrLines[i].Trim().PadRight(64);
                            // A passenger line starts with "P" and a numeric field at columns 1–2.
                            // Its ticket number is the last token of the account text from column
                            // 30, read from this line when it holds " E " and from the next line
                            // otherwise.
                            if (strResult.Substring(0, 1) == "P" && IsNumaric(strResult.Substring(1, 2).Trim()))
                            {
                                string tktFF = lstPNRTicket[0].TicketNumber;
                                string tktFFValidate = strArrLines[i + 1].Trim().PadRight(64);
                                // The passenger type is read only when this line or the next
                                // contains the first ticket's number: token 3 when the line has
                                // exactly seven tokens, and token 2 otherwise.
                                if (strResult.Contains(tktFF) || tktFFValidate.Contains(tktFF))
                                {
                                    string[] flineValue = strResult.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                                    if (flineValue.Length > 2)
                                    {
                                        if (flineValue.Length == 7)
                                        {
                                            paxType = flineValue[3];
                                        }
                                        else
                                        {
                                            paxType = flineValue[2];
                                        }

                                    }
                                }
                                // "   G " or "   A " on the passenger line sets the fare build
                                // type, which stays set for later passengers until another match.
                                if (strResult.Contains("   G "))
                                {
                                    FareType = "G";
                                }
                                else if (strResult.Contains("   A "))
                                {
                                    FareType = "A";
                                }
                                if (strResult.Contains(" E "))
                                {
                                    strAccountCodeHAP = strResult.Substring(30).Trim();
                                }
                                else if (strArrLines[i + 1] != "")
                                {
                                    strAccountCodeHAP = strArrLines[i + 1].PadRight(64).Substring(30).Trim();
                                }
                                arrpcc = strAccountCodeHAP.Split(' ');
                                //Get ticketnumber after FQ since the order wont be in order in Entire Farefiled details
                                if (lstPNRTicket[0].TicketNumber.Substring(0, 13) == arrpcc[arrpcc.Length - 1].PadRight(18).Substring(0, 13))
                                {
                                    tktNumber = arrpcc[arrpcc.Length - 1];
                                }
                            }
                            else if (strResult.Substring(0, 4).Trim() == "FARE" && !strResult.Contains("FARE RULES") && !strResult.Contains("FARES ONLY") && strResult.Length > 12)
                            {
                                strResult = strResult.Trim();
                                arrline = strResult.Split(' ');
                                // On a FARE line, the base fare is token 1 without its first three
                                // characters and its currency is those three characters. When
                                // token 2 is "EQU", token 3 is used instead.
                                baseFare = arrline[1].Substring(3);
                                baseFareCurr = arrline[1].Substring(0, 3);
                                if (arrline.Count() > 2 && arrline[2] == "EQU")
                                {
                                    baseFare = arrline[3].Substring(3);
                                    baseFareCurr = arrline[3].Substring(0, 3);
                                }
                                isFareRead = true;
                            }
                            else if (strResult.Contains("TAX") && isFareRead)
                            {
                                // TAX lines after a FARE line are gathered until one holds "TOT ".
                                // A line starting "TOT " is added as well.
                                totalTax = totalTax + strResult.Trim();
                                if (strResult.Contains("TOT "))
                                {
                                    isFareRead = false;
                                }
                            }
                            else if (strResult.Substring(0, 4) == "TOT ")
                            {
                                isFareRead = false;
                                totalTax = totalTax + strResult;
                            }
                            else if ((strResult.Substring(0, 5).Trim() == "ACCT-" && tktNumber != "") ||
                                strResult.Contains("FQ:") || strResult.Contains("FQ-:"))
                            {

                                if (strResult.Contains("FQ:")
                                    && strResult.Contains("-")
                                    && strResult.Contains("/"))
                                {
                                    // The account code is the text between the first '-' and the
                                    // first '/'. Example: "FQ:-ABC/X" gives "ABC". Without those
                                    // characters it is the text after column 5 with '-' removed.
                                    int indexValueStart = strResult.IndexOf("-");
                                    int indexValueEnd = strResult.IndexOf("/") - 1;
                                    strAccountCode = strResult.Substring((indexValueStart + 1), (indexValueEnd - indexValueStart));
                                }
                                else
                                {
                                    strAccountCode = strResult.Substring(5).Trim().Replace("-", "");
                                }
                            }

                            else if ((strResult.Substring(0, 3) == "T S" || strResult.Substring(0, 3) == "T P") && tktNumber.Length > 12)
                            {
                                // The ticket number gathered from the passenger line is cut to 13
                                // characters and matched against the first 13 of each ticket.
                                tktNumber = tktNumber.Substring(0, 13);
                                List<PNRTicket> obj = new List<PNRTicket>();
                                obj = lstPNRTicket.Where(p => p.TicketNumber != null).ToList();
                                if (obj.Count > 0)
                                {
                                    obj = obj.Where(p => p.TicketNumber.Substring(0, 13) == tktNumber).ToList();
                                }
                                if (obj.Count > 0)
                                {
                                    PNRTicket objlstPNRTicket = obj[0];
                                    isTktFound = true;
                                    objlstPNRTicket.FareBuildType = FareType;
                                    if (!string.IsNullOrEmpty(paxType))
                                    {
                                        objlstPNRTicket.FQPaxType = paxType;
                                    }
                                    if (obj[0].BaseFare == "IT" || obj[0].BaseFare == "BT")
                                    {
                                        objlstPNRTicket.BaseFare = baseFare;
                                        objlstPNRTicket.BaseFareCurrency = baseFareCurr;
                                    }
                                    objlstPNRTicket.AccountCode = strAccountCode.Replace("/BFMU", "");
                                    // The FOP is the text after "/F" up to the next '/', without
                                    // its first character. Example: "/FCASH/..." gives "CASH". It
                                    // is set only when FOP is still null.
                                    if (strResult.IndexOf("/F") > 0)
                                    {
                                        strResult = strResult.Substring(strResult.IndexOf("/F"));
                                        arrfop = strResult.Split('/');
                                    }

                                    if (arrfop.Length != 0)
                                    {
                                        if (objlstPNRTicket.FOP == null)
                                        {
                                            objlstPNRTicket.FOP = arrfop[1].Substring(1).Trim();
                                        }
                                    }
                                    tktNumber = "";
                                    List<Tax> lstTempTax = objlstPNRTicket.TaxList;
                                    // The XT entry is replaced by the taxes found after the last
                                    // remaining tax code in the gathered TAX text. That text is
                                    // parsed with the same paired-token rule as GetTaxList.
                                    Tax obTax = lstTempTax.Find(x => x.TaxCode == "XT");
                                    if (obTax.TaxCode != null)
                                    {
                                        lstTempTax.Remove(obTax);
                                        string taxValue = string.Empty;
                                        string taxCode = string.Empty;
                                        string[] arrTotTax = totalTax.Split(new string[] { "TOT" }, StringSplitOptions.None);
                                        totalTax = arrTotTax[0].Replace(" ", "");
                                        totalTax = totalTax.Replace("TAX", "");
                                        arrTotTax = totalTax.Split(new string[] { lstTempTax[lstTempTax.Count - 1].TaxCode }, StringSplitOptions.None);
                                        if (arrTotTax.Length > 1)
                                        {
                                            totalTax = arrTotTax[1];
                                            Tax objTax = new Tax();
                                            Match varMatch;
                                            varMatch = Regex.Match(totalTax.Replace(clsCommon.glbCurrency, ""), "([\\.0-9]+|[A-Z]+)");
                                            bool isneg = false;
                                            while (varMatch.Success)
                                            {
                                                if (!isneg)
                                                {
                                                    taxValue = varMatch.ToString();
                                                }
                                                else
                                                {
                                                    taxValue = varMatch.ToString().Substring(1);
                                                    isneg = false;
                                                }
                                                varMatch = varMatch.NextMatch();
                                                taxCode = varMatch.ToString();
                                                if (taxCode.Length == 1)
                                                {
                                                    varMatch = varMatch.NextMatch();
                                                    taxCode = taxCode + varMatch.ToString().Substring(0, 1);
                                                    isneg = true;
                                                }
                                                else
                                                {
                                                    varMatch = varMatch.NextMatch();
                                                }
                                                if (taxCode.Length > 0)
                                                {
                                                    objTax = new Tax();
                                                    objTax.TaxCode = taxCode.Substring(0, 2);
                                                    objTax.TaxAmt = taxValue;
                                                    objTax.TaxPosition = lstTempTax.Count + 1;
                                                    lstTempTax.Add(objTax);
                                                }

                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        public static void GetSegmentTerminalDetail(TerminalEmulationClass TE, List<PNRSegment> lstPNRSegment)
        {
            try
            {
                // Fills flying time, equipment, city names and terminals for segments from the
                // *SVC display. Each matched segment costs three more host entries: one equipment
                // and two city lookups. TE takes no part.
                string result = SendCommandAndGetResult("*SVC");
                string[] arrValue = result.Split('@');
                string[] arrSegment;
                string strLine = "";
                string equipment = string.Empty;
                string segNumber = string.Empty;
                PNRSegment obj1 = new PNRSegment();
                for (int i = 0; i < arrValue.Length - 1; i++)
                {
                    strLine = arrValue[i];
                    arrSegment = strLine.Split(' ');
                    // Token 1 with '.' removed is the segment number; the line must start with a
                    // space for that to hold.
                    segNumber = arrSegment[1].Replace(".", "");
                    if (IsNumaric(segNumber))
                    {
                        obj1 = lstPNRSegment.Find(t => t.SegmentNumber == Convert.ToInt16(segNumber));

                        if (obj1 != null)
                        {
                            // Flying time is the text from column 58, and the equipment code is
                            // five characters at column 21 before GetEquipment resolves it.
                            obj1.flighingTime = strLine.Substring(58).Trim();
                            equipment = strLine.Substring(21, 5).Trim();
                            equipment = GetEquipment(equipment);
                            obj1.Equipment = equipment;
                            obj1.ArrivalCity = GetCityName(obj1.ArrivalAirport);
                            obj1.DepartureCity = GetCityName(obj1.DepartureAirport);
                        }
                    }
                    else if (strLine.Contains("TERMINAL") && obj1 != null)
                    {
                        // A TERMINAL line updates the last segment matched above. Before any
                        // match, obj1 is a fresh object that belongs to no list, and after a
                        // failed Find it is null, so the line is skipped.
                        obj1.ArrivalTerminal = strLine.Substring(58, 1);
                        obj1.DepartureTerminal = strLine.Substring(32, 1);
                    }

                }
            }
            catch
            {
                throw;
            }
            finally
            {
            }

        }

        private static string GetEquipment(string equipment)
        {
            try
            {
                // Returns the description from the ".ED" reply, from column 7 with '@' removed, or
                // "" when the reply does not echo the code.
                string result = SendCommandAndGetResult(".ED" + equipment);
                if (result.Contains(equipment))
                {
                    return result.Substring(7).Trim().Replace("@", "");
                }
                return "";
            }
            catch
            {
                throw;
            }
        }

        public static bool IsNumaric(string StrVal)
        {
            long LngVal;
            // long.TryParse with default styles accepts leading and trailing whitespace and a
            // sign, so " 12", "12 " and "-3" pass, while "", "1.5" and "12A" fail. A null argument
            // throws on ToString.
            bool A = long.TryParse(StrVal.ToString(), out LngVal);
            if (A == true) return true; else return false;
        }

        public static bool FPCommandLog(string pstrErrMsg)
        {
            string logFilePath = string.Empty;
            FileStream objfilestream;

            if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
            {
                return true;
            }
            try
            {
                if (pstrErrMsg.Contains("TMU"))
                {
                    return true;
                }
                if (pstrErrMsg.IndexOf("@LT") > -1) return true;
                if (pstrErrMsg.IndexOf("PASSWORD?") > -1) return true;
                // mask the card number of the original form of payment
                if (pstrErrMsg.Contains("*EX **TICKET FOR**:") && (pstrErrMsg.Contains("ORIG FOP:·AX") || pstrErrMsg.Contains("ORIG FOP:·VI") || pstrErrMsg.Contains("ORIG FOP:·BC") || pstrErrMsg.Contains("ORIG FOP:·DS") || pstrErrMsg.Contains("ORIG FOP:·CA") || pstrErrMsg.Contains("ORIG FOP:·DC")))
                {
                    int indexFOP = pstrErrMsg.IndexOf("FOP:");
                    if (indexFOP > 0)
                    {
                        // Sixteen characters after "FOP:" are replaced by " Credit Card ": the
                        // text keeps everything up to and including "FOP:", then resumes at that
                        // index plus 20.
                        pstrErrMsg = pstrErrMsg.Substring(0, indexFOP + 4) + " Credit Card " + pstrErrMsg.Substring((indexFOP) + 20);
                    }
                }
                string strfpcmdlog = clsCommon.GetFPLogPath();
                if (File.Exists(strfpcmdlog))
                {
                    objfilestream = new FileStream(strfpcmdlog, System.IO.FileMode.Append);
                    StreamWriter objstreamwriter = new StreamWriter(objfilestream);
                    // "hh" is a 12-hour clock with no AM/PM marker, so morning and evening times
                    // read alike.
                    objstreamwriter.WriteLine(" DT:" + DateTime.Now.ToString("dd-MMM-yyy hh:mm:ss") + " Cmd:" + pstrErrMsg);
                    objstreamwriter.Close();
                }
                else
                {
                    objfilestream = new FileStream(strfpcmdlog, System.IO.FileMode.Create);
                    StreamWriter objstreamwriter = new StreamWriter(objfilestream);
                    objstreamwriter.WriteLine(" DT:" + DateTime.Now.ToString("dd-MMM-yyy hh:mm:ss") + " Cmd:" + pstrErrMsg);
                    objstreamwriter.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " Error in  writing log. \n\n Please contact your local IT team.", mAppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                throw;
            }
            finally
            {
            }

        }

        /// <summary>
        /// This function convert date time as 15JAN14 to 15-JAN-2014
        /// </summary>
        /// <param name="strVal"></param>
        /// <returns></returns>
        public static string GetDate(string strVal)
        {
            // Only the day (first two characters) and the month (next three) are read; any year
            // digits in the input are ignored. The year starts as the current year, which
            // clsCommon.IsLeapYear may change through its ref argument. A date more than four days
            // in the past moves to the next year, so "15JAN" read in March of year Y gives
            // 15-Jan-(Y+1).
            if (strVal.Trim().Length == 0) return "";
            int iDay = Convert.ToInt32(strVal.Substring(0, 2).Trim());
            string strMonth = strVal.Substring(2, 3).Trim();
            int iYear = DateTime.Now.Year;
            clsCommon.IsLeapYear(iDay, strMonth, ref iYear);
            DateTime dtDepDate = Convert.ToDateTime(iDay + "-" + strMonth + "-" + iYear);
            TimeSpan dtDaysDiff = dtDepDate - DateTime.Now;
            // The day is not zero-padded and the month is the current culture's month name cut to
            // three letters. The output looks like "5-Jan-<year>", and its month text depends on
            // the culture.
            if (dtDaysDiff.Days < -4) return iDay.ToString() + "-" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dtDepDate.Month).Substring(0, 3) + "-" + Convert.ToString(dtDepDate.Year + 1); else return iDay.ToString() + "-" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dtDepDate.Month).Substring(0, 3) + "-" + Convert.ToString(dtDepDate.Year);
        }

        public static string GetBookingDate(string strVal)
        {
            try
            {
                // Past-oriented counterpart of GetDate: a month up to and including the current
                // one gets the current year, and a later month gets last year. Example: in June,
                // "10MAR" gives the current year and "20AUG" the previous one. Any parsing error
                // returns "".
                if (strVal.Trim().Length == 0) return "";
                int iDay = Convert.ToInt32(strVal.Substring(0, 2).Trim());
                string strMonth = strVal.Substring(2, 3);
                int iYear = DateTime.Now.Year;
                clsCommon.IsLeapYear(iDay, strMonth, ref iYear);
                DateTime dtDepDate = Convert.ToDateTime(iDay + "-" + strMonth + "-" + iYear);
                int iMonth = DateTime.Now.Month;

                if (dtDepDate.Month <= iMonth) return iDay.ToString() + "-" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dtDepDate.Month).Substring(0, 3) + "-" + Convert.ToString(DateTime.Now.Year); else return iDay.ToString() + "-" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dtDepDate.Month).Substring(0, 3) + "-" + Convert.ToString(DateTime.Now.Year - 1);
            }
            catch
            {
                return "";
            }
        }

        public static string GetTktDate(string strVal, string strTktDate)
        {
            // Picks the year relative to the ticket issue date instead of today: it starts from
            // the issue year, and a date before the issue date moves to the following year.
            // Example: issued in November of year Y, "05FEB" gives 5-Feb-(Y+1).
            if (strVal.Trim().Length == 0) return "";
            int iDay = Convert.ToInt32(strVal.Substring(0, 2).Trim());
            string strMonth = strVal.Substring(2, 3);
            int iYear = Convert.ToDateTime(strTktDate).Year;
            clsCommon.IsLeapYear(iDay, strMonth, ref iYear);
            DateTime dtDepDate = Convert.ToDateTime(iDay + "-" + strMonth + "-" + iYear);
            TimeSpan dtDaysDiff = dtDepDate - Convert.ToDateTime(strTktDate);
            if (dtDaysDiff.Days < 0) return iDay.ToString() + "-" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dtDepDate.Month).Substring(0, 3) + "-" + Convert.ToString(dtDepDate.Year + 1); else return iDay.ToString() + "-" + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(dtDepDate.Month).Substring(0, 3) + "-" + Convert.ToString(dtDepDate.Year);
        }
        public static List<PNRSeat> GetSeatDetails()
        {
            try
            {
                string[] seatDetails;
                List<PNRSeat> lstSeat = new List<PNRSeat>();
                // Lists seat assignments from *SD as segment, passenger and seat. "NO SEATING DATA
                // EXISTS" returns an empty list.
                string result = SendCommandAndGetResult("*SD");
                if (result.Contains("NO SEATING DATA EXISTS"))
                {
                    return lstSeat;
                }

                string tempVal = string.Empty;
                seatDetails = result.Split('@');
                for (int i = 1; i < seatDetails.Length - 1; i++)
                {
                    string line = seatDetails[i];
                    // A line starting with two digits sets the current segment. A later line with
                    // digits at columns 4–5 is a passenger row whose seat is three characters at
                    // column 30. Passenger rows before any segment line get an empty SegNo.
                    if (IsNumaric(line.Substring(0, 2)))
                    {
                        tempVal = line.Substring(0, 2).Trim();
                    }
                    else if (IsNumaric(line.Substring(4, 2)))
                    {
                        PNRSeat objSeat = new PNRSeat();
                        objSeat.SegNo = tempVal;
                        objSeat.PaxNo = line.Substring(4, 2).Trim();
                        objSeat.SeatNo = line.Substring(30, 3).Trim();
                        lstSeat.Add(objSeat);
                    }
                }
                return lstSeat;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static string GetCityName(string CityCode)
        {
            try
            {
                // Returns 28 characters from column 3 of the second ".CD" line, trimmed. A reply
                // with no '@' is returned unchanged.
                string result = SendCommandAndGetResult(".CD" + CityCode);
                if (result.Contains("@"))
                {
                    result = result.Substring(result.IndexOf("@") + 1);
                    result = result.Substring(3, 28).Trim();
                }
                return result;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Copied from clsCommon.GlbStrApp once, when the class is first used. A later change to
        /// GlbStrApp does not reach the dialog captions that use mAppName, while FPCommandLog reads
        /// GlbStrApp directly.
        /// </summary>
        private static string mAppName = clsCommon.GlbStrApp;
    }
}
