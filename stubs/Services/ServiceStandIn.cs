// STAND-IN for the licensing and back-office web services that MIRETOR calls:
//   http://<address>/ProductLicensing  the WCF service IProductLicensing (SOAP 1.1, basicHttpBinding)
//   http://<address>/PIFSynch          the back-office post of a reissue (IReissuePNR/PIFSynch)
// An HttpListener SOAP responder (no shared contract types): it reads the SOAPAction and answers
// with the XML that the client's DataContractSerializer expects. The licence operations
// (GetApplicationDetail, IsValidAgency) always refuse with a FaultEx fault. The data operations
// answer from ServiceData.xml beside this exe, filtered by their arguments. The log operations
// and PIFSynch are recorded in Received and appended to ServiceStandIn.log beside this exe.
// Run: mono stubs/Services/bin/Debug/net48/ServiceStandIn.exe [127.0.0.1:8734] &
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace StandIn
{
    /// <summary>One request the stand-in received: the operation and the SOAP body as sent.</summary>
    public sealed class ReceivedCall
    {
        public ReceivedCall(DateTime time, string operation, string body)
        {
            Time = time;
            Operation = operation;
            Body = body;
        }

        public DateTime Time { get; private set; }
        public string Operation { get; private set; }
        public string Body { get; private set; }

        public override string ToString() { return Operation + ": " + Body; }
    }

    public static class ServiceStandIn
    {
        public const string DefaultAddress = "127.0.0.1:8734";

        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Tns = "http://tempuri.org/";
        static readonly XNamespace Dc = "http://schemas.datacontract.org/2004/07/ProductLicensing";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly XNamespace Arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
        static readonly XNamespace PifNs = "http://schemas.datacontract.org/2004/07/LNBCORPSHARED";

        // Data members of each contract; DataContractSerializer reads them in ordinal order.
        static readonly string[] ChangeFeeMembers = { "AirlineCode", "Airlinename", "ChangeFeeType", "CountryCode", "Description", "DomInt", "RFIC", "RFISC", "STax", "STaxCode", "STaxCollectedAs", "Servicetax", "TaxCode" };
        static readonly string[] ClassDescriptionMembers = { "CabinClass", "Description" };
        static readonly string[] RefundGstTextMembers = { "AirlineCode", "Airlinename", "CountryCode", "DomInt" };
        static readonly string[] RefundGstNumberMembers = { "EconomySCGSTRate", "OtherSCGSTRate", "RAF", "RAFRate" };
        static readonly string[] QuotationMembers = { "CorporateEmail", "CorporateLandline", "ReasonCode", "TCName", "TravelDesk", "TravelDeskEmail", "TravelDeskTelephone" };
        static readonly string[] ReIssueTaxMembers = { "BaseFare", "Difference", "HigherAmt", "NewTaxAmt", "OldTaxAmt", "OrgFirstSegDate", "OrgTicketDate", "OriginalDiff", "TaxAmount", "TaxCode" };

        static readonly object Sync = new object();
        static readonly List<ReceivedCall> received = new List<ReceivedCall>();
        // Taxes sent by LogReissue, by ticket number; GetTicketTaxDetail answers them.
        static readonly Dictionary<string, List<XElement>> loggedTaxes = new Dictionary<string, List<XElement>>(StringComparer.OrdinalIgnoreCase);
        static HttpListener listener;
        static XElement data;
        static string logFile;

        /// <summary>Every request received since Start, oldest first (a copy).</summary>
        public static IList<ReceivedCall> Received
        {
            get { lock (Sync) return received.ToList(); }
        }

        /// <summary>The address (host:port) being served, or null before Start.</summary>
        public static string Address { get; private set; }

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : null);
            Console.WriteLine("ServiceStandIn listening on http://" + Address + "/ProductLicensing and /PIFSynch");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving on address ("host:port", default 127.0.0.1:8734) and returns once
        /// listening. A second call does nothing.
        /// </summary>
        public static void Start(string address = null)
        {
            lock (Sync)
            {
                if (listener != null) return;
                string dir = ExeFolder();
                data = LoadData(Path.Combine(dir, "ServiceData.xml"));
                logFile = Path.Combine(dir, "ServiceStandIn.log");
                string addr = string.IsNullOrWhiteSpace(address) ? DefaultAddress : address.Trim();
                var l = new HttpListener();
                l.Prefixes.Add("http://" + addr + "/");
                l.Start();
                listener = l;
                Address = addr;
                var thread = new Thread(Listen) { IsBackground = true, Name = "ServiceStandIn" };
                thread.Start(l);
            }
        }

        /// <summary>The folder of ServiceStandIn.exe (not of a shadow copy, as test runners make).</summary>
        static string ExeFolder()
        {
            var asm = typeof(ServiceStandIn).Assembly;
            Uri codeBase;
            if (Uri.TryCreate(asm.CodeBase, UriKind.Absolute, out codeBase) && codeBase.IsFile)
                return Path.GetDirectoryName(codeBase.LocalPath);
            return Path.GetDirectoryName(asm.Location);
        }

        static XElement LoadData(string file)
        {
            XElement root = XDocument.Load(file).Root;
            // Numbers must be numbers; a bad file fails at start, not in the client.
            foreach (XElement r in root.Descendants("RefundGST"))
                foreach (string m in RefundGstNumberMembers)
                    double.Parse((string)r.Attribute(m) ?? "0", NumberStyles.Float, CultureInfo.InvariantCulture);
            return root;
        }

        static void Listen(object state)
        {
            var l = (HttpListener)state;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (HttpListenerException) { break; }
                catch (ObjectDisposedException) { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            int status = 200;
            XElement reply;
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            try
            {
                if (ctx.Request.HttpMethod != "POST")
                    throw new SoapFault("s:Client", "Only SOAP POST requests are served here.", 405);
                string text;
                using (var reader = new StreamReader(ctx.Request.InputStream, ctx.Request.ContentEncoding ?? Encoding.UTF8))
                    text = reader.ReadToEnd();
                XElement body = XDocument.Parse(text).Root.Element(Soap + "Body");
                XElement op = body == null ? null : body.Elements().FirstOrDefault();
                if (op == null)
                    throw new SoapFault("s:Client", "The message has no SOAP body.", 400);
                string action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim().Trim('"');
                // Only the text after the last slash is used, so any contract prefix is accepted;
                // WCF matches the whole SOAPAction.
                string name = action.Length > 0 ? action.Substring(action.LastIndexOf('/') + 1) : op.Name.LocalName;

                if (path.Equals("/ProductLicensing", StringComparison.OrdinalIgnoreCase))
                    reply = ProductLicensing(name, op);
                else if (path.Equals("/PIFSynch", StringComparison.OrdinalIgnoreCase))
                    reply = PifSynch(name, op);
                else
                    throw new SoapFault("s:Client", "No service at " + path + ".", 404);
            }
            catch (SoapFault f)
            {
                status = f.Status;
                reply = f.ToXml();
            }
            catch (XmlException ex)
            {
                status = 400;
                reply = new SoapFault("s:Client", "The request is not XML: " + ex.Message, 400).ToXml();
            }
            catch (Exception ex)
            {
                status = 500;
                reply = new SoapFault("s:Server", ex.Message, 500).ToXml();
            }
            try
            {
                var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
                    new XElement(Soap + "Body", reply));
                byte[] bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.OutputStream.Close();
            }
            catch (HttpListenerException) { }
            catch (IOException) { }
        }

        // ---------------------------------------------------------------- IProductLicensing

        static XElement ProductLicensing(string name, XElement op)
        {
            switch (name)
            {
                case "GetApplicationDetail":
                case "IsValidAgency":
                    {
                        // The licence check: this stand-in licenses nobody.
                        Record(name, op);
                        string app = Arg(op, "strAppId"), pcc = Arg(op, "PCC");
                        throw SoapFault.Refusal(name, string.Format(CultureInfo.InvariantCulture,
                            "Licence refused: the office '{0}' holds no licence for the application '{1}'.",
                            (pcc ?? "").Trim().ToUpperInvariant(), app ?? ""));
                    }
                case "GetDetails":
                    {
                        Record(name, op);
                        string country = Arg(op, "countryCode");
                        return Result(name,
                            new XElement(Dc + "ChangeFEE", ChangeFees(country, null).Select(ChangeFee)),
                            new XElement(Dc + "ClassDescription", data.Descendants("ClassDescription").Select(ClassDescription)),
                            new XElement(Dc + "RefundGST", RefundGsts(country, null, null).Select(RefundGst)));
                    }
                case "GetChangeFeeData":
                    Record(name, op);
                    return Result(name, ChangeFees(Arg(op, "countryCode"), Arg(op, "airlineCode") ?? "").Select(ChangeFee));
                case "GetRefundGSTDetail":
                    Record(name, op);
                    return Result(name, RefundGsts(Arg(op, "countryCode"), Arg(op, "airlineCode") ?? "", Arg(op, "domInt") ?? "").Select(RefundGst));
                case "GetAgencyInfo":
                    {
                        Record(name, op);
                        string pnr = (Arg(op, "PNR") ?? "").Trim();
                        XElement agency = data.Descendants("Agency").FirstOrDefault(a =>
                            ((string)a.Attribute("PNRs") ?? "").Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                                .Contains(pnr, StringComparer.OrdinalIgnoreCase));
                        return Result(name, Quotation(agency));
                    }
                case "GetTicketTaxDetail":
                    {
                        Record(name, op);
                        string ticket = (Arg(op, "ticketNo") ?? "").Trim();
                        var taxes = data.Descendants("TicketTax")
                            .Where(t => string.Equals((string)t.Attribute("TicketNumber"), ticket, StringComparison.OrdinalIgnoreCase))
                            .Select(t => Members("ReIssueTax", ReIssueTaxMembers, m => (string)t.Attribute(m)))
                            .ToList();
                        lock (Sync)
                        {
                            List<XElement> logged;
                            if (loggedTaxes.TryGetValue(ticket, out logged))
                                taxes.AddRange(logged.Select(x => new XElement(x)));
                        }
                        return Result(name, taxes);
                    }
                case "LogChangeFee":
                case "LogRefund":
                case "LogReissueTicket":
                    Record(name, op);
                    return new XElement(Tns + (name + "Response"));
                case "LogReissue":
                    {
                        Record(name, op);
                        RememberTaxes(op);
                        return new XElement(Tns + (name + "Response"));
                    }
                default:
                    throw new SoapFault("a:ActionNotSupported",
                        "The message with Action '" + name + "' cannot be processed at the receiver.", 500);
            }
        }

        static IEnumerable<XElement> ChangeFees(string country, string airline)
        {
            return data.Descendants("ChangeFee")
                .Where(r => Is(r, "CountryCode", country) && (airline == null || Is(r, "AirlineCode", airline)))
                .OrderBy(r => (string)r.Attribute("AirlineCode"), StringComparer.Ordinal)
                .ThenBy(r => (string)r.Attribute("DomInt"), StringComparer.Ordinal);
        }

        static IEnumerable<XElement> RefundGsts(string country, string airline, string domInt)
        {
            return data.Descendants("RefundGST")
                .Where(r => Is(r, "CountryCode", country)
                    && (airline == null || Is(r, "AirlineCode", airline))
                    && (domInt == null || Is(r, "DomInt", domInt)))
                .OrderBy(r => (string)r.Attribute("AirlineCode"), StringComparer.Ordinal)
                .ThenBy(r => (string)r.Attribute("DomInt"), StringComparer.Ordinal);
        }

        static bool Is(XElement record, string attribute, string value)
        {
            // A null argument matches nothing, as "= NULL" does in the service's database.
            return value != null && string.Equals(((string)record.Attribute(attribute) ?? "").Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        static XElement ChangeFee(XElement r)
        {
            return Members("ChangeFEE", ChangeFeeMembers, m => (string)r.Attribute(m));
        }

        static XElement ClassDescription(XElement r)
        {
            return Members("ClassDescription", ClassDescriptionMembers, m => (string)r.Attribute(m));
        }

        static XElement RefundGst(XElement r)
        {
            var members = RefundGstTextMembers.Concat(RefundGstNumberMembers).OrderBy(m => m, StringComparer.Ordinal);
            return new XElement(Dc + "RefundGST", members.Select(m =>
                RefundGstNumberMembers.Contains(m)
                    ? new XElement(Dc + m, XmlConvert.ToString(double.Parse((string)r.Attribute(m) ?? "0", NumberStyles.Float, CultureInfo.InvariantCulture)))
                    : Text(m, (string)r.Attribute(m))));
        }

        static IEnumerable<XElement> Quotation(XElement agency)
        {
            // An unknown PNR gets an empty record (no agency details, no reason codes).
            return QuotationMembers.Select(m =>
            {
                if (m != "ReasonCode")
                    return Text(m, agency == null ? null : (string)agency.Attribute(m));
                var codes = agency == null ? new List<XElement>() : agency.Elements("ReasonCode").ToList();
                if (codes.Count == 0)
                    return new XElement(Dc + m, new XAttribute(Xsi + "nil", "true"));
                return new XElement(Dc + m, new XAttribute(XNamespace.Xmlns + "b", Arrays),
                    codes.Select(c => new XElement(Arrays + "KeyValueOfstringstring",
                        new XElement(Arrays + "Key", (string)c.Attribute("Key") ?? ""),
                        new XElement(Arrays + "Value", (string)c.Attribute("Value") ?? ""))));
            });
        }

        static void RememberTaxes(XElement op)
        {
            string ticket = (Arg(op, "ticketNumber") ?? "").Trim();
            XElement list = op.Element(Tns + "lstReIssueTax");
            if (ticket.Length == 0 || list == null) return;
            var given = new Dictionary<string, string>
            {
                { "BaseFare", Arg(op, "baseFare") },
                { "OrgTicketDate", Arg(op, "TicketIssueDate") },
                { "OrgFirstSegDate", Arg(op, "firstSegmentDate") },
            };
            var taxes = list.Elements().Select(tax => Members("ReIssueTax", ReIssueTaxMembers, m =>
            {
                XElement e = tax.Element(Dc + m);
                string v = e == null || (string)e.Attribute(Xsi + "nil") == "true" ? null : e.Value;
                string fallback;
                // The call's own dates and base fare complete a tax line that lacks them.
                if (string.IsNullOrEmpty(v) && given.TryGetValue(m, out fallback)) v = fallback;
                return v;
            })).ToList();
            lock (Sync) loggedTaxes[ticket] = taxes;
        }

        // ---------------------------------------------------------------- PIFSynch

        static XElement PifSynch(string name, XElement op)
        {
            if (name != "PIFSynch")
                throw new SoapFault("a:ActionNotSupported",
                    "The message with Action '" + name + "' cannot be processed at the receiver.", 500);
            Record(name, op);
            XElement reissue = op.Element(Tns + "gdsReissue");
            var missing = new List<string>();
            foreach (string field in new[] { "GDSPnr", "TicketNumber" })
                if (reissue == null || string.IsNullOrWhiteSpace((string)reissue.Element(PifNs + field)))
                    missing.Add(field);
            int segments = reissue == null || reissue.Element(PifNs + "AirSegments") == null ? 0
                : reissue.Element(PifNs + "AirSegments").Elements(PifNs + "AirSegment").Count();
            string remark = missing.Count > 0
                ? "Not saved: " + string.Join(", ", missing) + " missing"
                : "Saved reissue of ticket " + ((string)reissue.Element(PifNs + "TicketNumber")).Trim()
                  + " (PNR " + ((string)reissue.Element(PifNs + "GDSPnr")).Trim() + ", " + segments + " segment(s))";
            return new XElement(Tns + "PIFSynchResponse",
                new XElement(Tns + "PIFSynchResult",
                    new XAttribute(XNamespace.Xmlns + "a", PifNs),
                    new XAttribute(XNamespace.Xmlns + "i", Xsi),
                    new XElement(PifNs + "Remark", remark),
                    new XElement(PifNs + "Status", missing.Count > 0 ? "0" : "1")));
        }

        // ---------------------------------------------------------------- helpers

        static string Arg(XElement op, string name)
        {
            XElement e = op.Element(Tns + name) ?? op.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            if (e == null || (string)e.Attribute(Xsi + "nil") == "true") return null;
            return e.Value;
        }

        /// <summary>{name}Response/{name}Result holding the given content, as WCF writes it.</summary>
        static XElement Result(string name, params object[] content)
        {
            return new XElement(Tns + (name + "Response"),
                new XElement(Tns + (name + "Result"),
                    new XAttribute(XNamespace.Xmlns + "a", Dc),
                    new XAttribute(XNamespace.Xmlns + "i", Xsi),
                    content));
        }

        static XElement Members(string contract, string[] members, Func<string, string> value)
        {
            return new XElement(Dc + contract, members.OrderBy(m => m, StringComparer.Ordinal).Select(m => Text(m, value(m))));
        }

        static XElement Text(string member, string value)
        {
            return value == null
                ? new XElement(Dc + member, new XAttribute(Xsi + "nil", "true"))
                : new XElement(Dc + member, value);
        }

        static void Record(string operation, XElement op)
        {
            var call = new ReceivedCall(DateTime.Now, operation, op.ToString(SaveOptions.DisableFormatting));
            lock (Sync)
            {
                received.Add(call);
                try
                {
                    File.AppendAllText(logFile, call.Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                        + " " + call.Operation + " " + call.Body + Environment.NewLine);
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }

        /// <summary>A SOAP 1.1 fault; Refusal carries the service's FaultEx detail.</summary>
        sealed class SoapFault : Exception
        {
            readonly string code;
            readonly XElement detail;

            public SoapFault(string code, string message, int status, XElement detail = null) : base(message)
            {
                this.code = code;
                Status = status;
                this.detail = detail;
            }

            public int Status { get; private set; }

            public static SoapFault Refusal(string operation, string message)
            {
                var fault = new XElement(Dc + "FaultEx",
                    new XAttribute(XNamespace.Xmlns + "i", Xsi),
                    Text("InnerException", null),
                    Text("Message", message),
                    Text("Source", "ProductLicensing." + operation),
                    Text("StackTrace", null));
                return new SoapFault("s:Client", message, 500, fault);
            }

            public XElement ToXml()
            {
                var x = new XElement(Soap + "Fault",
                    new XElement("faultcode", new XAttribute(XNamespace.Xmlns + "a", "http://schemas.microsoft.com/net/2005/12/windowscommunicationfoundation/dispatcher"), code),
                    new XElement("faultstring", new XAttribute(XNamespace.Xml + "lang", "en-US"), Message));
                if (detail != null) x.Add(new XElement("detail", detail));
                return x;
            }
        }
    }
}
