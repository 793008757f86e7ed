/*
 * Builds a SOAP reissue request from an MIRETOR.GDSReissue, posts it with PostXml, retries on
 * connection failures and turns the reply's Status and Remark into a result string. The form's
 * reissue screen is set up from shared state: mcabin, mPNRTicket and the no-show cell of
 * grdTaxFare drive the service-tax choice. Tax rows saved for the original ticket are fetched from
 * the licensing service into mlstOrgTktTax, and the ticket's original dates and base fare are
 * updated from them. mChgFee decides the change-fee tax-code list, the selected radio button and
 * the mode label.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Net;
using System.Text.RegularExpressions;

namespace ReIssue
{
    public partial class frmReissue : Form
    {
        /// <summary>
        /// Returns "true" when the reply's Status is 1 and the Remark text when it is 0. Otherwise
        /// it returns the raw reply, which may be the error text PostXml gives back for a
        /// WebException. Values are inserted into the XML as they are, so they must already be
        /// valid element text.
        /// </summary>
        private string GenerateXMLSoap(MIRETOR.GDSReissue _objGDSReissue)
        {
            string response = string.Empty;
            string xmlRs = "";
            try
            {
                response = @"<soapenv:Envelope xmlns:soapenv='http://schemas.xmlsoap.org/soap/envelope/' xmlns:tem='http://tempuri.org/' xmlns:sollezo='http://schemas.datacontract.org/2004/07/LNBCORPSHARED'>
                            <soapenv:Header/>
                            <soapenv:Body>
                               <tem:PIFSynch>
                                  <!--Optional:-->
                                  <tem:gdsReissue>
                                     <!--Optional:-->
                                     <sollezo:AirSegments>
                                        <!--Zero or more repetitions:-->";
                // Adds one AirSegment element per segment, in list order. With zero segments the
                // AirSegments element is sent empty.
                for (int i = 0; i < _objGDSReissue.AirSegments.Count; i++)
                {
                    response = response + @"<sollezo:AirSegment>
                                           <!--Optional:-->
                                           <sollezo:AirLine>" + _objGDSReissue.AirSegments[i].Airline + @"</sollezo:AirLine>
                                           <!--Optional:-->
                                           <sollezo:ArrCityOrAirportCode>" + _objGDSReissue.AirSegments[i].ArrCityOrAirportCode + @"</sollezo:ArrCityOrAirportCode>
                                           <!--Optional:-->
                                           <sollezo:ArrDate>" + _objGDSReissue.AirSegments[i].ArrDate + @"</sollezo:ArrDate>
                                           <!--Optional:-->
                                           <sollezo:ArrTime>" + _objGDSReissue.AirSegments[i].ArrTime + @"</sollezo:ArrTime>
                                           <!--Optional:-->
                                           <sollezo:DepCityOrAirportCode>" + _objGDSReissue.AirSegments[i].DepCityOrAirportCode + @"</sollezo:DepCityOrAirportCode>
                                           <!--Optional:-->
                                           <sollezo:DepDate>" + _objGDSReissue.AirSegments[i].DepDate + @"</sollezo:DepDate>
                                           <!--Optional:-->
                                           <sollezo:DepTime>" + _objGDSReissue.AirSegments[i].DepTime + @"</sollezo:DepTime>
                                           <!--Optional:-->
                                           <sollezo:FLTNumber>" + _objGDSReissue.AirSegments[i].FLTNumber + @"</sollezo:FLTNumber>
                                           <!--Optional:-->
                                           <sollezo:FareBasis>" + _objGDSReissue.AirSegments[i].FareBasis + @"</sollezo:FareBasis>
                                           <!--Optional:-->
                                           <sollezo:RBD>" + _objGDSReissue.AirSegments[i].RBD + @"</sollezo:RBD>
                                        </sollezo:AirSegment>";
                }
                // PaxType is upper-cased and trimmed, then shortened. For example " Infant "
                // becomes "INF" and "child" becomes "CHD", while "ADULT" is sent unchanged.
                response = response + @"</sollezo:AirSegments>
                                     <!--Optional:-->
                                     <sollezo:BaseFare>" + _objGDSReissue.BaseFare + @"</sollezo:BaseFare>
                                     <!--Optional:-->
                                     <sollezo:CP>" + _objGDSReissue.CP + @"</sollezo:CP>
                                     <!--Optional:-->
                                     <sollezo:CorpOrRetail>" + _objGDSReissue.CorpOrRetail + @"</sollezo:CorpOrRetail>
                                     <!--Optional:-->
                                     <sollezo:GDSPnr>" + _objGDSReissue.GDSPnr + @"</sollezo:GDSPnr>
                                     <!--Optional:-->
                                     <sollezo:GSTCP>" + _objGDSReissue.GSTCP + @"</sollezo:GSTCP>
                                     <!--Optional:-->
                                     <sollezo:IN>" + _objGDSReissue.IN + @"</sollezo:IN>
                                     <!--Optional:-->
                                     <sollezo:K3>" + _objGDSReissue.K3 + @"</sollezo:K3>
                                     <!--Optional:-->
                                     <sollezo:OT>" + _objGDSReissue.OT + @"</sollezo:OT>
                                     <!--Optional:-->
                                     <sollezo:PaxType>" + _objGDSReissue.PaxType.ToString().ToUpper().Trim().Replace("INFANT", "INF").Replace("CHILD", "CHD") + @"</sollezo:PaxType>
                                     <!--Optional:-->
                                     <sollezo:TicketNumber>" + _objGDSReissue.TicketNumber + @"</sollezo:TicketNumber>
                                     <!--Optional:-->
                                     <sollezo:Trip>" + _objGDSReissue.Trip + @"</sollezo:Trip>
                                     <!--Optional:-->
                                     <sollezo:WO>" + _objGDSReissue.WO + @"</sollezo:WO>
                                     <!--Optional:-->
                                     <sollezo:YQ>" + _objGDSReissue.YQ + @"</sollezo:YQ>
                                     <!--Optional:-->
                                     <sollezo:YR>" + _objGDSReissue.YR + @"</sollezo:YR>
                                  </tem:gdsReissue>
                               </tem:PIFSynch>
                            </soapenv:Body>
                        </soapenv:Envelope>";
                // inl counts retries. The call is repeated only while the reply text contains
                // "UNDERLYING CONNECTION", so there are at most four posts in all, with three
                // waits of 3 seconds (9 seconds in the worst case).
                int inl = 0;
                while (true)
                {
                    // Empty user id and password mean PostXml sets no credentials. The SOAPAction
                    // value must match the operation named in the envelope body.
                    xmlRs = PostXml(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["URLPATWebService"]), response, "", "", "http://tempuri.org/IReissuePNR/PIFSynch");

                    if (xmlRs.ToUpper().Contains("UNDERLYING CONNECTION") && inl < 3)
                    {
                        inl++;
                        System.Threading.Thread.Sleep(3000);
                    }
                    else
                    {
                        break;
                    }
                }
                // An empty reply skips parsing and is returned as it is.
                if (xmlRs != "")
                {
                    // The lazy match takes only the first Status element, and (.|\n) lets it span
                    // lines. With no match, m.ToString() is empty, so neither branch runs and
                    // xmlRs keeps the raw reply.
                    string pattern = @"<a:Status>(.|\n)*?</a:Status>";
                    Match m = Regex.Match(xmlRs, pattern);
                    string Status = m.ToString().Replace("<a:Status>", "").Replace("</a:Status>", "");
                    // On Status 0 the service's Remark is shown to the user and becomes the
                    // method's return value in place of the XML.
                    if (Status == "0" && Status != "1")
                    {
                        string pattern1 = @"<a:Remark>(.|\n)*?</a:Remark>";
                        Match m1 = Regex.Match(xmlRs, pattern1);
                        string Remarkstatus = m1.ToString().Replace("<a:Remark>", "").Replace("</a:Remark>", "");
                        MessageBox.Show("Remark Response: " + Remarkstatus);
                        xmlRs = Remarkstatus;
                    }
                    else if (Status == "1")
                    {
                        xmlRs = "true";
                    }
                }
            }

            catch
            {
                throw;
            }
            return xmlRs;
        }
        /// <summary>
        /// Returns the response body, or the WebException message as a plain string, so callers can
        /// only tell them apart by inspecting the text. A 2xx status other than OK throws
        /// ApplicationException to the caller. If xml is empty, no body, method or SOAP headers are
        /// set before the response is requested.
        /// </summary>
        public string PostXml(string url, string xml, string Userid, string Pwd, string SOAPAction)
        {
            StringBuilder intxml = new StringBuilder();
            try
            {
                // This sets a process-wide setting, so every later request in the application uses
                // these protocol flags too.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

                if (!string.IsNullOrEmpty(xml))
                {
                    webRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip");
                    webRequest.Method = "POST";
                    // ContentLength must be the UTF-8 byte count, not the string length. For
                    // example "é" is one character but two bytes.
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xml);
                    webRequest.ContentLength = bytes.Length;
                    webRequest.ContentType = "text/xml";
                    webRequest.KeepAlive = true;
                    webRequest.Proxy = WebRequest.DefaultWebProxy;

                    if (Userid != "" && Pwd != "")
                        webRequest.Credentials = new NetworkCredential(Userid, Pwd);

                    // The SOAPAction value is sent wrapped in double quotes.
                    webRequest.Headers.Add(string.Format("SOAPAction: \"{0}\"", SOAPAction));
                    webRequest.PreAuthenticate = true;

                    using (System.IO.Stream stream = webRequest.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }

                using (HttpWebResponse rsp = (HttpWebResponse)webRequest.GetResponse())
                {

                    // Error statuses normally surface as WebException from GetResponse. This check
                    // covers success codes other than 200, such as 202.
                    if (rsp.StatusCode != HttpStatusCode.OK)
                    {
                        string message = String.Format("POST failed. Received HTTP {0}", rsp.StatusCode);
                        throw new ApplicationException(message);
                    }
                    Stream answer = rsp.GetResponseStream();

                    // gzip was requested only on the POST path. The stream is wrapped for
                    // decompression only when the server reports gzip in Content-Encoding.
                    if (rsp.ContentEncoding.ToLower().Contains("gzip"))
                    {
                        answer = new System.IO.Compression.GZipStream(answer, System.IO.Compression.CompressionMode.Decompress);
                    }
                    // The body is decoded with the system default code page rather than the
                    // charset the response declares.
                    StreamReader _Answer = new StreamReader(answer, System.Text.Encoding.Default);
                    intxml.Append(_Answer.ReadToEnd());
                    answer.Close();
                }
                return intxml.ToString();
            }
            catch (WebException webEx)
            {
                return webEx.Message.ToString();
            }
        }

        #region REISSUE Setting ChangeFee

        /// <summary>
        /// Acts only when the application mode is "Post Issuance Facilitator", and disables the
        /// service-tax combo so the user cannot change the choice. Checks run in order: a no-show
        /// value of "0" gives 0, then platting carrier UK gives 0, then ECONOMY cabin gives 5.00,
        /// and any other non-empty cabin gives 12.00. An empty cabin leaves the current selection.
        /// If the text is not in the list, FindStringExact returns -1, which clears the selection.
        /// </summary>
        public void SettingChangefee()
        {
            //------------------- Setting ChangeFee -----------------------//
            mPNRTicket.TicketFareType = mcabin;
            if (MIRETOR.clsCommon.GlbStrApp == "Post Issuance Facilitator")
            {
                // Reads row 5, column 3 of the tax/fare grid. A null cell converts to "", which is
                // not "0", so the carrier and cabin checks decide instead.
                string NoShow = Convert.ToString(grdTaxFare.Rows[5].Cells[3].Value);
                cmbServiceTax.Enabled = false;

                if (NoShow == "0")
                {
                    cmbServiceTax.SelectedIndex = cmbServiceTax.FindStringExact("0");
                }
                else if (mPNRTicket.PlattingCarrier == "UK")
                {
                    cmbServiceTax.SelectedIndex = cmbServiceTax.FindStringExact("0");
                }
                else if (mcabin == "ECONOMY")
                {
                    cmbServiceTax.SelectedIndex = cmbServiceTax.FindStringExact("5.00");
                }
                else if (!string.IsNullOrEmpty(mcabin))
                {
                    cmbServiceTax.SelectedIndex = cmbServiceTax.FindStringExact("12.00");
                }
            }
        }

        #endregion
        /// <summary>
        /// Each tax row saved for the original ticket becomes an MIRETOR.Tax and is appended to
        /// mlstOrgTktTax. The list is added to here, not cleared first. Any failure is reported to
        /// the user and logged, and rows added before the failure stay in the list.
        /// </summary>
        private void GetPreSavedTaxes()
        {
            List<MIRETOR.ProductLicensingService.ReIssueTax> lstReissueTax = new List<MIRETOR.ProductLicensingService.ReIssueTax>();
            try
            {
                MIRETOR.Tax rtax;
                List<MIRETOR.Tax> lstpnrtax = mPNRTicket.TaxList;
                MIRETOR.ProductLicensingService.ProductLicensingClient oNamesClient = null;


                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                oNamesClient = new MIRETOR.ProductLicensingService.ProductLicensingClient();

                lstReissueTax = oNamesClient.GetTicketTaxDetail(mPNRTicket.OriginalTicket).ToList();
                rtax = new MIRETOR.Tax();
                for (int l = 0; l < lstReissueTax.Count; l++)
                {
                    rtax = new MIRETOR.Tax();
                    rtax.TaxCode = lstReissueTax[l].TaxCode;
                    // Amounts lose ".00", so "150.00" becomes "150". Every ".00" in the text is
                    // removed, not only a trailing one.
                    rtax.TaxAmt = lstReissueTax[l].HigherAmt.Replace(".00", "");
                    // Position is copied from the current PNR tax with the same code. If that
                    // tax's code is null, the position is set to 0.
                    MIRETOR.Tax curnttaxObj = lstpnrtax.Find(t => t.TaxCode == rtax.TaxCode);
                    if (curnttaxObj.TaxCode != null)
                    {
                        rtax.TaxPosition = curnttaxObj.TaxPosition;
                    }
                    else
                    {
                        rtax.TaxPosition = 0;
                    }
                    this.mlstOrgTktTax.Add(rtax);
                    // Each row that has a first-segment date overwrites both original dates, so
                    // the last such row wins. Dates are stored as day, three-letter month and
                    // two-digit year.
                    if (lstReissueTax[l].OrgFirstSegDate.Length > 0)
                    {
                        mPNRTicket.OrgFirstSegDate = Convert.ToDateTime(lstReissueTax[l].OrgFirstSegDate).ToString("ddMMMyy");
                        mPNRTicket.OrgTicketDate = Convert.ToDateTime(lstReissueTax[l].OrgTicketDate).ToString("ddMMMyy");
                    }
                    // Base fare is copied only for tickets whose first three digits match one of
                    // these two prefixes, and the last row wins. A ticket number shorter than
                    // three characters throws here and goes to the catch.
                    if (mPNRTicket.TicketNumber.Substring(0, 3) == "125" || mPNRTicket.TicketNumber.Substring(0, 3) == "006")
                    {
                        mPNRTicket.PreviousTicketBaseFare = lstReissueTax[l].BaseFare;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                MIRETOR.clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
            }
        }
        /// <summary>
        /// mChgFee.TaxCode holds '~'-separated codes. "YQ" gives one item, already selected.
        /// "YQ~YR" gives a blank entry followed by YQ and YR, with nothing selected. The combo is
        /// enabled only when at least one code is added.
        /// </summary>
        private void fillChangeFeeMode()
        {
            try
            {
                cmbChangeFeeTaxCode.Items.Clear();
                if (mChgFee.TaxCode != null && mChgFee.TaxCode != "")
                {
                    if (mChgFee.TaxCode.Length > 0)
                    {
                        string[] arrChgFeeTaxcode = mChgFee.TaxCode.Split('~');
                        for (int k = 0; k < arrChgFeeTaxcode.Length; k++)
                        {
                            cmbChangeFeeTaxCode.Enabled = true;
                            cmbChangeFeeTaxCode.Items.Add(arrChgFeeTaxcode[k]);
                        }
                        // A single code is preselected. With several codes, a blank first entry
                        // makes the user choose one.
                        if (arrChgFeeTaxcode.Length == 1)
                        {
                            cmbChangeFeeTaxCode.SelectedIndex = 0;
                        }
                        else
                        {
                            cmbChangeFeeTaxCode.Items.Insert(0, "");
                        }
                    }
                    // The tax-code label and combo are made visible only for TAX mode, and only
                    // when a tax code exists.
                    if (mChgFee.ChangeFeeType == "TAX")
                    {
                        lblChangFeeTaxCode.Visible = true;
                        cmbChangeFeeTaxCode.Visible = true;
                    }

                    // For country code LK, service tax and GST on no-show are set to their second
                    // entries, and service tax is made editable.
                    if (MIRETOR.clsCommon.glbCountryCode == "LK")
                    {
                        cmbServiceTax.SelectedIndex = 1;
                        cmbServiceTax.Enabled = true;
                        cmbGSTonNOShow.SelectedIndex = 1;
                    }
                }

                int colTaxFareIndxDiff = Convert.ToInt16(MIRETOR.clsCommon.TaxFare.Difference);
                int colTaxFareIndxNew = Convert.ToInt16(MIRETOR.clsCommon.TaxFare.New);
                int rowTaxFareNoShow = Convert.ToInt16(MIRETOR.clsCommon.TaxFarerow.NoShow);

                // A known fee type checks its matching radio button. Any other value, including
                // null, enables the change-fee group so the user can pick the mode. The label
                // shows the value whatever it is.
                if (mChgFee.ChangeFeeType == "Q SURCHARGE")
                {
                    rdoQSurcharges.Checked = true;
                }
                else if (mChgFee.ChangeFeeType == "TAX")
                {
                    rdoTax.Checked = true;
                }
                else if (mChgFee.ChangeFeeType == "EMD")
                {
                    rdoEMD.Checked = true;
                }
                else
                {
                    grpChangeFee.Enabled = true;
                }

                lblChgFeeMode.Text = "Change Fee will be collected as " + mChgFee.ChangeFeeType;
            }
            catch (Exception ex)
            {
                // Errors here are only logged, not shown, so the controls may be left partly
                // filled.
                MIRETOR.clsCommon.ErrLog(ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException);
            }
        }
    }

}
