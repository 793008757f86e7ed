/*
 * Keeps the local change-fee, cabin-class and refund GST tables in step with the ProductLicensing
 * web service, and fetches the application's licensing details. checkDBUpdate asks IsDBUpdated
 * whether DBUpdateLog holds an entry newer than clsCommon.glbdbUpdateOn. If not,
 * UpdateChangeFeeData downloads the data for clsCommon.glbCountryCode, and SaveChangeFeeData
 * replaces the three tables and writes a new log entry in one transaction. GetApplicationDetail
 * looks up the licence record for the PCC read through clsFP and decrypts its UAPI password.
 * GetClassDescription maps a fare line's fare type to a cabin class through
 * ClassDescriptionMaster. Errors from the service calls end in the error log or a message box,
 * while the database helpers rethrow theirs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using MIRETOR.ProductLicensingService;
using System.Windows.Forms;
using System.ServiceModel;


namespace MIRETOR.Entity
{
    internal class ServiceRequest
    {
        /// <summary>
        /// Caption for this instance's message boxes, read from clsCommon.GlbStrApp when the object
        /// is created.
        /// </summary>
        string constmsg = clsCommon.GlbStrApp;

        /// <summary>
        /// Triggers a download only when IsDBUpdated reports no newer log entry. Any update is
        /// recorded with updatedBy 'A'.
        /// </summary>
        internal void checkDBUpdate()
        {
            try
            {
                if (!IsDBUpdated())
                {
                    try
                    {
                        // UpdateChangeFeeData handles its own errors, so this inner catch rarely
                        // sees an exception from it.
                        UpdateChangeFeeData('A');
                    }

                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);  
                        //Log into Error log file
                        string _Err = ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException;
                        clsCommon.ErrLog(_Err);
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch handles failures from IsDBUpdated, such as a connection or
                // query error. It shows the message without logging it.
                MessageBox.Show(ex.Message.ToString(), constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Returns true when DBUpdateLog has a row later than clsCommon.glbdbUpdateOn, which makes
        /// checkDBUpdate skip the download.
        /// </summary>
        internal bool IsDBUpdated()
        {
            try
            {
                // Under the "Post Issuance Facilitator" application name the database is always
                // treated as current, and no query runs.
                if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
                {
                    return true;
                }
                string _sqlStr = string.Empty;
                string connectionString = clsCommon.GetConnectinString();
                OleDbCommand cmd = new OleDbCommand();
                using (OleDbConnection con = new OleDbConnection(connectionString))
                {
                    // The date is passed as a parameter, to the second; Access dates hold no
                    // fraction of a second.
                    _sqlStr = "SELECT TOP 1 UpdatedOn FROM DBUpdateLog WHERE UpdatedOn> @UpdatedOn ORDER BY UpdatedOn DESC";

                    cmd.CommandText = _sqlStr;
                    // Subtracting the ticks past the whole second truncates the time. For example,
                    // 10:15:30.750 loses 7,500,000 ticks and becomes 10:15:30.000, so a log row
                    // written at that same second still counts as newer only if it is strictly
                    // later.
                    cmd.Parameters.AddWithValue("@UpdatedOn", clsCommon.glbdbUpdateOn.AddTicks(-(clsCommon.glbdbUpdateOn.Ticks % TimeSpan.TicksPerSecond)));
                    cmd.Connection = con;
                    con.Open();
                    OleDbDataReader rdr = cmd.ExecuteReader();
                    // Only the presence of a row matters; the UpdatedOn value itself is never
                    // read.
                    return rdr.HasRows;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the contents of ChangeFeeMaster, ClassDescriptionMaster and RefundGSTMaster
        /// inside one transaction, so either every table is rewritten or, after any failure, the
        /// rollback leaves all of them as they were. A null Detail commits an empty transaction and
        /// changes nothing.
        /// </summary>
        public static void SaveChangeFeeData(GetCngfeeClsDescRefGST Detail, char updatedBy)
        {
            try
            {
                string _cs = clsCommon.GetConnectinString();
                using (OleDbConnection conn = new OleDbConnection(_cs))
                {
                    conn.Open();
                    OleDbTransaction TR = null;
                    try
                    {
                        TR = conn.BeginTransaction();
                        using (OleDbCommand cmd = new OleDbCommand())
                        {
                            if (Detail != null)
                            {
                                cmd.Connection = conn;

                                // A null ChangeFEE array throws NullReferenceException here, which
                                // rolls back and rethrows. The same applies to ClassDescription
                                // and RefundGST below.
                                int x = Detail.ChangeFEE.Length;
                                // A table is cleared only when new rows arrived for it, so an
                                // empty array from the service keeps the existing rows instead of
                                // emptying the table.
                                if (x > 0)
                                {
                                    cmd.CommandText = "Delete * from ChangeFeeMaster";
                                    cmd.Transaction = TR;
                                    cmd.ExecuteNonQuery();
                                }

                                string insert = "INSERT INTO ChangeFeeMaster (Airlinename,AirlineCode,ChangeFeeType,TaxCode,RFIC,RFISC,Description,STax,STaxCollectedAs,STaxCode,Servicetax,CountryCode,DomInt) "
                                                + "VALUES(@Airlinename,@AirlineCode,@ChangeFeeType,@TaxCode,@RFIC,@RFISC,@Description,@STax,@STaxCollectedAs,@STaxCode,@Servicetax,@CountryCode,@DomInt)";
                                //Add record to CHANGEFeeMaster
                                ChangeFEE changeFeeDetail = new ChangeFEE();

                                for (int i = 0; i < x; i++)
                                {
                                    changeFeeDetail = Detail.ChangeFEE[i];
                                    cmd.CommandText = insert;
                                    cmd.Transaction = TR;
                                    // The command object is reused for every row, so the previous
                                    // row's parameters must be cleared. The parameters are then
                                    // added in the column-list order, since OleDb binds them by
                                    // position.
                                    cmd.Parameters.Clear();
                                    string changeFeeDetailValueholder;
                                    // Every null string becomes an empty string before insertion,
                                    // so none of the text columns receives DBNull.
                                    cmd.Parameters.AddWithValue("@Airlinename", changeFeeDetailValueholder = changeFeeDetail.Airlinename == null ? string.Empty : changeFeeDetail.Airlinename);
                                    cmd.Parameters.AddWithValue("@AirlineCode", changeFeeDetailValueholder = changeFeeDetail.AirlineCode == null ? string.Empty : changeFeeDetail.AirlineCode);
                                    // ChangeFeeType is the only change-fee column upper-cased on
                                    // the way in; LocalDB upper-cases the others when reading.
                                    cmd.Parameters.AddWithValue("@ChangeFeeType", changeFeeDetailValueholder = changeFeeDetail.ChangeFeeType == null ? string.Empty : changeFeeDetail.ChangeFeeType.ToString().ToUpper());
                                    cmd.Parameters.AddWithValue("@TaxCode", changeFeeDetailValueholder = changeFeeDetail.TaxCode == null ? string.Empty : changeFeeDetail.TaxCode);
                                    cmd.Parameters.AddWithValue("@RFIC", changeFeeDetailValueholder = changeFeeDetail.RFIC == null ? string.Empty : changeFeeDetail.RFIC);
                                    cmd.Parameters.AddWithValue("@RFISC", changeFeeDetailValueholder = changeFeeDetail.RFISC == null ? string.Empty : changeFeeDetail.RFISC);
                                    cmd.Parameters.AddWithValue("@Description", changeFeeDetailValueholder = changeFeeDetail.Description == null ? string.Empty : changeFeeDetail.Description);
                                    cmd.Parameters.AddWithValue("@STax", changeFeeDetailValueholder = changeFeeDetail.STax == null ? string.Empty : changeFeeDetail.STax);
                                    cmd.Parameters.AddWithValue("@STaxCollectedAs", changeFeeDetailValueholder = changeFeeDetail.STaxCollectedAs == null ? string.Empty : changeFeeDetail.STaxCollectedAs);
                                    cmd.Parameters.AddWithValue("@STaxCode", changeFeeDetailValueholder = changeFeeDetail.STaxCode == null ? string.Empty : changeFeeDetail.STaxCode);
                                    cmd.Parameters.AddWithValue("@Servicetax", changeFeeDetailValueholder = changeFeeDetail.Servicetax == null ? string.Empty : changeFeeDetail.Servicetax);
                                    cmd.Parameters.AddWithValue("@CountryCode", changeFeeDetailValueholder = changeFeeDetail.CountryCode == null ? string.Empty : changeFeeDetail.CountryCode);
                                    cmd.Parameters.AddWithValue("@DomInt", changeFeeDetailValueholder = changeFeeDetail.DomInt == null ? string.Empty : changeFeeDetail.DomInt);
                                    cmd.ExecuteNonQuery();
                                }

                                int y = Detail.ClassDescription.Length;
                                if (y > 0)
                                {
                                    cmd.CommandText = "Delete * from ClassDescriptionMaster";
                                    cmd.Transaction = TR;
                                    cmd.ExecuteNonQuery();
                                }

                                //Add record to ClassDescriptionMaster
                                string insetClassDescription = "INSERT INTO ClassDescriptionMaster (CabinClass,ClassDescription) "
                                            + "VALUES(@CabinClass,@ClassDescription)";
                                ClassDescription classDescriptionDetail = new ClassDescription();
                                for (int i = 0; i < y; i++)
                                {
                                    classDescriptionDetail = Detail.ClassDescription[i];
                                    cmd.CommandText = insetClassDescription;
                                    cmd.Transaction = TR;
                                    cmd.Parameters.Clear();
                                    string classDescriptionDtlValueHolder;
                                    cmd.Parameters.AddWithValue("@CabinClass", classDescriptionDtlValueHolder = classDescriptionDetail.CabinClass == null ? string.Empty : classDescriptionDetail.CabinClass);
                                    cmd.Parameters.AddWithValue("@ClassDescription", classDescriptionDtlValueHolder = classDescriptionDetail.Description == null ? string.Empty : classDescriptionDetail.Description);
                                    cmd.ExecuteNonQuery();
                                }

                                int z = Detail.RefundGST.Length;
                                if (z > 0)
                                {
                                    //Delete old records from RefundGSTMaster
                                    cmd.CommandText = "Delete * from RefundGSTMaster";
                                    cmd.Transaction = TR;
                                    cmd.ExecuteNonQuery();
                                }
                                //Add record to RefundGSTMaster
                                string insertRefundGST = "INSERT INTO RefundGSTMaster (AirlineCode,AirlineName,EconomySCGSTRate,OtherSCGSTRate,RAF,RAFRate,DomInt,CountryCode) "
                                                            + "VALUES(@AirlineCode,@AirlineName,@EconomySCGSTRate,@OtherSCGSTRate,@RAF,@RAFRate,@DomInt,@CountryCode)";

                                RefundGST refundGSTDetail = new RefundGST();
                                for (int i = 0; i < z; i++)
                                {
                                    refundGSTDetail = Detail.RefundGST[i];
                                    cmd.CommandText = insertRefundGST;
                                    cmd.Transaction = TR;
                                    cmd.Parameters.Clear();
                                    string refundGSTDetailValueHolder;
                                    cmd.Parameters.AddWithValue("@AirlineCode", refundGSTDetailValueHolder = refundGSTDetail.AirlineCode == null ? string.Empty : refundGSTDetail.AirlineCode);
                                    cmd.Parameters.AddWithValue("@AirlineName", refundGSTDetailValueHolder = refundGSTDetail.Airlinename == null ? string.Empty : refundGSTDetail.Airlinename);
                                    // The four rate values are passed as they are, with no null
                                    // handling, unlike the string columns.
                                    cmd.Parameters.AddWithValue("@EconomySCGSTRate", refundGSTDetail.EconomySCGSTRate);
                                    cmd.Parameters.AddWithValue("@OtherSCGSTRate", refundGSTDetail.OtherSCGSTRate);
                                    cmd.Parameters.AddWithValue("@RAF", refundGSTDetail.RAF);
                                    cmd.Parameters.AddWithValue("@RAFRate", refundGSTDetail.RAFRate);
                                    cmd.Parameters.AddWithValue("@DomInt", refundGSTDetailValueHolder = refundGSTDetail.DomInt == null ? string.Empty : refundGSTDetail.DomInt);
                                    cmd.Parameters.AddWithValue("@CountryCode", refundGSTDetailValueHolder = refundGSTDetail.CountryCode == null ? string.Empty : refundGSTDetail.CountryCode);
                                    cmd.ExecuteNonQuery();
                                }

                                // A log row is written only when at least one table received data.
                                // Because it is part of the same transaction, it exists only if
                                // all the inserts committed. Its time is what IsDBUpdated later
                                // compares with glbdbUpdateOn.
                                if (x > 0 || y > 0 || z > 0)
                                {
                                    // Insert to DBUpdateLog with CurrentDatetime value
                                    cmd.CommandText = "Insert into DBUpdateLog(UpdatedOn,UpdatedBy) values(#" + System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + "#,'" + updatedBy.ToString() + "')";
                                    cmd.Transaction = TR;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                        TR.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Rollback undoes the deletes as well as the inserts, so the tables keep
                        // their previous rows.
                        TR.Rollback();
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Supplies the key that GetApplicationDetail passes to SSTCryptographer.Decrypt for the
        /// UAPI password.
        /// </summary>
        private static string SetKey()
        {
            return "YOUR_ENCRYPTION_KEY";
        }

        /// <summary>
        /// Downloads all three data sets for clsCommon.glbCountryCode in one GetDetails call and
        /// saves them. updateType becomes the UpdatedBy value in DBUpdateLog.
        /// </summary>
        internal void UpdateChangeFeeData(char updateType)
        {
            ProductLicensingClient srvSTaxClient_ST = null;
            try
            {
                srvSTaxClient_ST = new ProductLicensingClient();
                GetCngfeeClsDescRefGST data = new GetCngfeeClsDescRefGST();
                string countryCode = clsCommon.glbCountryCode;
                data = srvSTaxClient_ST.GetDetails(countryCode);
                SaveChangeFeeData(data, updateType);
            }
            catch (FaultException<FaultEx> ex)
            {
                //Log into Error log file
                string _Err = ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException;
                // Service faults are logged without telling the user. Other errors, including
                // database failures rethrown by SaveChangeFeeData, are both logged and shown.
                clsCommon.ErrLog(_Err);
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex);
                MessageBox.Show(ex.Message, constmsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (srvSTaxClient_ST != null)
                {
                    clsCommon.CloseClient(srvSTaxClient_ST);
                }
            }
        }

        /// <summary>
        /// Returns the licence details for the current PCC, or null when the service call fails
        /// before a result arrives.
        /// </summary>
        internal static MIRETOR.ProductLicensingService.ApplicationDetail GetApplicationDetail()
        {
            MIRETOR.ProductLicensingService.ApplicationDetail details = null;

            // This sets TLS 1.2 for the whole process, not only for this client, and it must be
            // set before the service call below.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            ProductLicensingClient srvSTaxClient_ST = null;
            try
            {
                //Read Pcc
                string _pcc = clsFP.GetPCC();
                // The PCC is stored upper-cased in clsCommon.glbPCC, but it is sent to the service
                // trimmed and with its original case.
                clsCommon.glbPCC = _pcc.ToUpper();
                clsFP.FPCommandLog(_pcc);
                srvSTaxClient_ST = new ProductLicensingClient();
                details = srvSTaxClient_ST.GetApplicationDetail("Reissue", _pcc.Trim());
                // A null details object throws here; that is caught below and null is returned. A
                // non-empty password is replaced by its decrypted form.
                if (details.UAPIPassword != "")
                {
                    details.UAPIPassword = SSTCryptographer.Decrypt(details.UAPIPassword, SetKey());
                }
                return details;
            }
            catch (FaultException<FaultEx> ex)
            {
                MessageBox.Show(ex.Detail.Message.ToString() + "StackTrace" + ex.StackTrace, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // If Decrypt fails, the fetched details come back with the password still
                // encrypted; if the service call fails, null comes back.
                return details;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return details;
            }
            finally
            {
                if (srvSTaxClient_ST != null)
                {
                    // The client is closed directly here, unlike the other methods, which go
                    // through clsCommon.CloseClient.
                    srvSTaxClient_ST.Close();
                }
            }
        }

        /// <summary>
        /// Looks up the cabin class for the fare type on the given fare line, returning "" when
        /// ClassDescriptionMaster has no exact match.
        /// </summary>
        public static string GetClassDescription(int fdLineNo)
        {
            try
            {
                string strCabinClass = "";
                string fareType = clsFP.GetFareType(fdLineNo).Trim();
                // Any fare type containing "ECONOMY RESTRICTED" is reduced to exactly that text.
                // For example, "ECONOMY RESTRICTED SAVER" becomes "ECONOMY RESTRICTED", so that
                // one table row covers every variant.
                if (fareType.Contains("ECONOMY RESTRICTED"))
                    fareType = "ECONOMY RESTRICTED";
                string connectionString = clsCommon.GetConnectinString();
                DataTable dtClssDscp = new DataTable();
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand();
                    cmd.CommandText = "SELECT CabinClass,ClassDescription from ClassDescriptionMaster";
                    cmd.Connection = conn;
                    OleDbDataAdapter adp = new OleDbDataAdapter(cmd);
                    // Fill opens and closes the connection itself, so no explicit Open is needed.
                    // The whole table is loaded and then filtered in memory.
                    adp.Fill(dtClssDscp);
                }
                if (dtClssDscp.Rows.Count > 0)
                {
                    // The match is exact and case-sensitive against the trimmed fare type. Rows
                    // with a null ClassDescription never match.
                    var rows = dtClssDscp.AsEnumerable().Where(row => row.Field<string>("ClassDescription") == fareType);
                    if (rows.Any())
                    {
                        dtClssDscp = rows.AsEnumerable().CopyToDataTable();
                        // If several rows share the description, the first one in table order
                        // wins.
                        strCabinClass = Convert.ToString(dtClssDscp.Rows[0]["CabinClass"]);
                    }
                }
                return strCabinClass;
            }
            catch
            {
                throw;
            }
        }
    }
}
