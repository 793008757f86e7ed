using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Mono.Data.Sqlite;
using MIRETOR.DB;
using MIRETOR.Entity;
using StandIn;
using Xunit;

namespace MIRETOR.Tests
{
    /// <summary>
    /// The local master data (the Access database, through the OleDb stand-in) filled from the
    /// licensing service (its stand-in on 127.0.0.1:8734), through the program's own code.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Both the database file and ServiceData.xml are expected in the test run's base
        /// directory.
        /// </summary>
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string DbFile = Path.Combine(Base, "MIRETOR.mdb");

        /// <summary>A new database, the service running, country IN, last server change 5 minutes ago.</summary>
        static void FreshStart()
        {
            ServiceStandIn.Start();
            clsCommon.glbCountryCode = "IN";
            clsCommon.glbdbUpdateOn = DateTime.Now.AddMinutes(-5);
            // Deleting the database means the next checkDBUpdate has no local data or update log
            // to find.
            File.Delete(DbFile);
        }

        /// <summary>Runs code that may show a message box (closed and returned; none may block).</summary>
        static List<string> Run(Action act)
        {
            return Dialogs.Run(act);
        }

        static int GetDetailsCalls()
        {
            // The tests compare this count before and after a call rather than expecting an
            // absolute number.
            return ServiceStandIn.Received.Count(c => c.Operation == "GetDetails");
        }

        static object Scalar(string sql)
        {
            // Each query opens its own connection and closes it when the method returns, so no
            // connection stays open between asserts.
            using (var conn = new SqliteConnection("Data Source=" + DbFile))
            {
                conn.Open();
                using (var cmd = new SqliteCommand(sql, conn))
                    return cmd.ExecuteScalar();
            }
        }

        static long Count(string sql)
        {
            // Convert.ToInt64 turns the scalar returned by COUNT(*) into a number the asserts can
            // compare.
            return Convert.ToInt64(Scalar(sql));
        }

        [Fact]
        public void CheckDBUpdateFillsTheTablesFromTheServiceAndASecondCallFindsThemUpdated()
        {
            FreshStart();
            // The expected row counts come from this XML, counting elements by name and, where
            // filtered, by their CountryCode attribute.
            XElement data = XDocument.Load(Path.Combine(Base, "ServiceData.xml")).Root;
            int calls = GetDetailsCalls();

            Assert.Empty(Run(() => new ServiceRequest().checkDBUpdate()));

            // A refresh from an empty database makes exactly one GetDetails request.
            Assert.Equal(calls + 1, GetDetailsCalls());
            Assert.Contains("<countryCode>IN</countryCode>", ServiceStandIn.Received.Last(c => c.Operation == "GetDetails").Body);
            Assert.Equal(data.Descendants("ChangeFee").Count(r => (string)r.Attribute("CountryCode") == "IN"), Count("SELECT COUNT(*) FROM ChangeFeeMaster WHERE CountryCode='IN'"));
            // Only rows for the configured country IN are stored.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM ChangeFeeMaster WHERE CountryCode<>'IN'"));
            Assert.Equal(data.Descendants("ClassDescription").Count(), Count("SELECT COUNT(*) FROM ClassDescriptionMaster"));
            Assert.Equal(data.Descendants("RefundGST").Count(r => (string)r.Attribute("CountryCode") == "IN"), Count("SELECT COUNT(*) FROM RefundGSTMaster WHERE CountryCode='IN'"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM DBUpdateLog WHERE UpdatedBy='A'"));

            Assert.True(new ServiceRequest().IsDBUpdated());
            // Once IsDBUpdated is true, a second refresh sends no request and writes no second log
            // row.
            Assert.Empty(Run(() => new ServiceRequest().checkDBUpdate()));
            Assert.Equal(calls + 1, GetDetailsCalls());
            Assert.Equal(1, Count("SELECT COUNT(*) FROM DBUpdateLog"));

            // A server change a second after the refresh is newer than it.
            clsCommon.glbdbUpdateOn = Convert.ToDateTime(Scalar("SELECT UpdatedOn FROM DBUpdateLog"), CultureInfo.InvariantCulture).AddSeconds(1);
            // For example, a log time of 10:00:00 against a server change at 10:00:01 marks the
            // local data as stale.
            Assert.False(new ServiceRequest().IsDBUpdated());
        }

        [Fact]
        public void LocalDBAndWebDBGiveTheSameChangeFeesAndGstRates()
        {
            FreshStart();
            Assert.Empty(Run(() => new ServiceRequest().checkDBUpdate()));

            foreach (string airline in new[] { "AI", "9W", "UK", "MU", "EK" })
            {
                // Each fee is joined into one string of ten fields, and the lists are sorted, so
                // local and web results compare regardless of row order.
                Func<ChangeFee, string> row = f => string.Join("|", f.AirlineCode, f.ChangeFeeType, f.TaxCode, f.RFIC, f.RFISC, f.Description, f.STax, f.STaxCollectedAs, f.STaxCode, f.DomInt);
                var local = new LocalDB().GetChangeFeeDetails("IN", airline).Select(row).OrderBy(s => s).ToList();
                var web = new WebDB().GetChangeFeeDetails("IN", airline).Select(row).OrderBy(s => s).ToList();
                // A non-empty check keeps the equality from passing on two empty lists.
                Assert.NotEmpty(local);
                Assert.Equal(web, local);

                // Two route types times two cabins give four rate lookups per airline, so twenty
                // across the five airlines.
                foreach (string domInt in new[] { "D", "I" })
                    foreach (string cabin in new[] { "ECONOMY", "BUSINESS" })
                    {
                        ServiceChargeRAFGSTRate l = new LocalDB().GetServiceRAFGSTRates("IN", cabin, airline, domInt);
                        ServiceChargeRAFGSTRate w = new WebDB().GetServiceRAFGSTRates("IN", cabin, airline, domInt);
                        Assert.Equal(w.ServiceChargeRate, l.ServiceChargeRate);
                        Assert.Equal(w.RAF, l.RAF);
                        Assert.Equal(w.GstOnRAF, l.GstOnRAF);
                    }
            }
            // One known value is pinned as well, because both sources could agree and still be
            // wrong.
            Assert.Equal(0.12, new LocalDB().GetServiceRAFGSTRates("IN", "BUSINESS", "EK", "I").ServiceChargeRate);
        }

        [Fact]
        public void GetClassDescriptionFindsTheCabinClassOfTheFareType()
        {
            FreshStart();
            Assert.Empty(Run(() => new ServiceRequest().checkDBUpdate()));

            // The terminal's fare display for fare line 1: the fare type sits at column 10 of the
            // line under the dashed header.
            string screens = Path.Combine(Path.GetTempPath(), "screens_" + Guid.NewGuid().ToString("N"));
            // A GUID in the directory name keeps parallel or repeated runs from sharing screen
            // files.
            Directory.CreateDirectory(screens);
            File.WriteAllLines(Path.Combine(screens, "FDC_1.txt"), new[]
            {
                "FARE 1    AI DEL BOM  FARE BASIS SL1YXIN",
                "--------  ----------------------  ------",
                "TYPE      " + "ECONOMY RESTRICTED PLUS".PadRight(38) + "SL1YXIN",
            });
            // The old value is saved so that it can be restored after the test.
            string before = Environment.GetEnvironmentVariable("TerminalScreens");
            try
            {
                Environment.SetEnvironmentVariable("TerminalScreens", screens);
                Assert.Equal("ECONOMY", ServiceRequest.GetClassDescription(1));
            }
            finally
            {
                // This runs even if the assertion fails. Passing null removes the variable if it
                // had not been set before.
                Environment.SetEnvironmentVariable("TerminalScreens", before);
                Directory.Delete(screens, true);
            }
        }
    }
}
