/*
 * Reads change-fee and refund GST rate settings from the local OleDb database, as the IDB
 * implementation that WebDB also provides from the licensing service. Each method opens its own
 * connection from clsCommon.GetConnectinString(), runs one parameterised query and maps the rows
 * into entity objects. Errors are written to the error log and then rethrown, so the caller sees
 * every failure.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using MIRETOR.Entity;

namespace MIRETOR.DB
{
    internal class LocalDB : IDB
    {
        /// <summary>
        /// Returns one ChangeFee per ChangeFeeMaster row for the airline and country, sorted by the
        /// DomInt column; an unmatched pair gives an empty list, never null.
        /// </summary>
        public List<ChangeFee> GetChangeFeeDetails(string countryCode, string airlineCode)
        {
            List<ChangeFee> lstChangeFeeDetails = new List<ChangeFee>();

            try
            {
                ChangeFee chngFeeDetails;
                // The two placeholders are filled by position, not by name, because OleDb ignores
                // parameter names; the AddWithValue calls below must stay in the order the
                // placeholders appear here.
                string strSqlString = "SELECT * from  ChangeFeeMaster where AirlineCode=@AirlineCode and   countrycode   =@CountryCode order by domint";

                string connectionString = clsCommon.GetConnectinString();
                using (OleDbConnection cnn = new OleDbConnection(connectionString))
                {
                    cnn.Open();
                    using (OleDbCommand cmd = new OleDbCommand())
                    {
                        cmd.CommandText = strSqlString;
                        cmd.Connection = cnn;
                        // A null argument is sent as DBNull, and "= NULL" matches no row, so a
                        // null code yields an empty list rather than an error.
                        cmd.Parameters.AddWithValue("@AirlineCode", (object)airlineCode ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@CountryCode", (object)countryCode ?? DBNull.Value);
                        using (OleDbDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    chngFeeDetails = new ChangeFee();
                                    chngFeeDetails.AirlineCode = Convert.ToString(rdr["AirlineCode"]);
                                    // Every column except AirlineCode is upper-cased.
                                    // Convert.ToString turns a DBNull column into an empty string,
                                    // so no field is ever null.
                                    chngFeeDetails.ChangeFeeType = Convert.ToString(rdr["ChangeFeeType"]).ToUpper();
                                    chngFeeDetails.TaxCode = Convert.ToString(rdr["TaxCode"]).ToUpper();
                                    chngFeeDetails.RFIC = Convert.ToString(rdr["RFIC"]).ToUpper();
                                    chngFeeDetails.RFISC = Convert.ToString(rdr["RFISC"]).ToUpper();
                                    chngFeeDetails.Description = Convert.ToString(rdr["Description"]).ToUpper();
                                    chngFeeDetails.STax = Convert.ToString(rdr["STax"]).ToUpper();
                                    chngFeeDetails.STaxCollectedAs = Convert.ToString(rdr["STaxCollectedAs"]).ToUpper();
                                    chngFeeDetails.STaxCode = Convert.ToString(rdr["STaxCode"]).ToUpper();
                                    // Because DBNull has already become "", a row whose STaxCode
                                    // is empty or missing gets "K3".
                                    if (chngFeeDetails.STaxCode == "")
                                    {
                                        chngFeeDetails.STaxCode = "K3";
                                    }
                                    chngFeeDetails.DomInt = Convert.ToString(rdr["DomInt"]).ToUpper();

                                    lstChangeFeeDetails.Add(chngFeeDetails);
                                }
                            }
                        }
                    }
                    return lstChangeFeeDetails;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the bare throw keeps the original exception and
                // stack trace for the caller.
                clsCommon.ErrLog(ex.Message.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns the rates from the first matching RefundGSTMaster row. When no row matches, the
        /// newly constructed object comes back with whatever values its constructor sets.
        /// </summary>
        public MIRETOR.Entity.ServiceChargeRAFGSTRate GetServiceRAFGSTRates(string countryCode, string cabinClass, string airlineCode, string domInt)
        {
            MIRETOR.Entity.ServiceChargeRAFGSTRate serviceChargeRATGSTRate = new MIRETOR.Entity.ServiceChargeRAFGSTRate();

            try
            {
                string strSqlString = "SELECT EconomySCGSTRate,OtherSCGSTRate,RAF,RAFRate from  RefundGSTMaster where AirlineCode=@AirlineCode and   DomInt   =@DomInt and   countrycode   =@CountryCode order by domint";

                string connectionString = clsCommon.GetConnectinString();
                using (OleDbConnection cnn = new OleDbConnection(connectionString))
                {
                    cnn.Open();
                    using (OleDbCommand cmd = new OleDbCommand())
                    {
                        cmd.CommandText = strSqlString;
                        cmd.Connection = cnn;
                        cmd.Parameters.AddWithValue("@AirlineCode", (object)airlineCode ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@DomInt", (object)domInt ?? DBNull.Value);
                        // The country filter uses clsCommon.glbCountryCode, not the countryCode
                        // argument. Placeholder order here is AirlineCode, DomInt, CountryCode,
                        // which matches the SQL.
                        cmd.Parameters.AddWithValue("@CountryCode", (object)clsCommon.glbCountryCode ?? DBNull.Value);
                        using (OleDbDataReader rdr = cmd.ExecuteReader())
                        {
                            // Read is called once, so only the first row in DomInt order is used
                            // and any further rows are ignored.
                            rdr.Read();
                            if (rdr.HasRows)
                            {
                                // The comparison is exact and case-sensitive: "Economy" takes the
                                // OtherSCGSTRate branch.
                                if (cabinClass == "ECONOMY")
                                {
                                    serviceChargeRATGSTRate.ServiceChargeRate = Convert.ToDouble(rdr["EconomySCGSTRate"]);
                                }
                                else
                                {
                                    serviceChargeRATGSTRate.ServiceChargeRate = Convert.ToDouble(rdr["OtherSCGSTRate"]);
                                }
                                serviceChargeRATGSTRate.RAF = Convert.ToDouble(rdr["RAF"]);
                                serviceChargeRATGSTRate.GstOnRAF = Convert.ToDouble(rdr["RAFRate"]);
                            }
                        }
                    }
                    return serviceChargeRATGSTRate;
                }
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex.Message.ToString());
                throw;
            }
        }
    }
}
