/*
 * Supplies the same IDB data as LocalDB by calling the ProductLicensing web service instead of the
 * local database. Each method creates a ProductLicensingClient, makes one call, copies the
 * returned records into the application's entity types and closes the client in a finally block.
 * Failures are logged and swallowed, not rethrown. The caller gets whatever was built before the
 * error, either an empty or partly filled list or an unfilled rate object, and cannot tell a
 * failure from an empty answer.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.OleDb;
using MIRETOR.ProductLicensingService;
using MIRETOR.Entity;
using System.ServiceModel;


namespace MIRETOR.DB
{
    internal class WebDB : IDB
    {
        /// <summary>
        /// Maps each service ChangeFEE record into the application's ChangeFee type. The list comes
        /// back in the order the service returned it.
        /// </summary>
        public List<ChangeFee> GetChangeFeeDetails(string countryCode, string airlineCode)
        {
            List<ChangeFEE> lstChangeFeeDetails = new List<ChangeFEE>();
            List<ChangeFee> listChangeFee = new List<ChangeFee>();
            
            ProductLicensingClient srvSTaxClient_ST = null;

            try
            {
                srvSTaxClient_ST = new ProductLicensingClient();
                // ToList copies the service's array, so the loop below works on a list this method
                // owns.
                lstChangeFeeDetails = srvSTaxClient_ST.GetChangeFeeData(countryCode, airlineCode).ToList();
                foreach (var item in lstChangeFeeDetails)
                {
                    ChangeFee chngFeeDetails = new ChangeFee();
                    chngFeeDetails.AirlineCode = item.AirlineCode;
                    // Values are copied as received. Unlike LocalDB, nothing is upper-cased, so
                    // case depends on the service data.
                    chngFeeDetails.ChangeFeeType = item.ChangeFeeType;
                    chngFeeDetails.TaxCode = item.TaxCode;
                    chngFeeDetails.RFIC = item.RFIC;
                    chngFeeDetails.RFISC = item.RFISC;
                    chngFeeDetails.Description = item.Description;
                    chngFeeDetails.STax = item.STax;
                    chngFeeDetails.STaxCollectedAs = item.STaxCollectedAs;
                    chngFeeDetails.STaxCode = item.STaxCode;
                    // Only an empty string is replaced with "K3". A null STaxCode from the service
                    // stays null, whereas LocalDB's Convert.ToString turns a null column into ""
                    // and so into "K3".
                    if (chngFeeDetails.STaxCode == "")
                    {
                        chngFeeDetails.STaxCode = "K3";
                    }
                    chngFeeDetails.DomInt = item.DomInt;
                    listChangeFee.Add(chngFeeDetails);
                }
            }
            catch (FaultException<FaultEx> ex)
            {
                //Log into Error log file
                string _Err = ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException;
                // FaultException<FaultEx> is caught before the general Exception because it is the
                // more specific type. Its message, stack trace and inner exception are logged as
                // one string.
                clsCommon.ErrLog(_Err);
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex);
            }
            finally
            {
                // The client is null only if its constructor threw, in which case there is nothing
                // to close.
                if (srvSTaxClient_ST != null)
                {
                    clsCommon.CloseClient(srvSTaxClient_ST);
                }
            }
            // After an error this holds the records mapped before the failure, possibly none.
            return listChangeFee;
        }

        /// <summary>
        /// The economy or other rate goes into ServiceChargeRate, as it does in LocalDB.
        /// </summary>
        public MIRETOR.Entity.ServiceChargeRAFGSTRate GetServiceRAFGSTRates(string countryCode, string cabinClass, string airlineCode, string domInt)
        {
            // The countryCode argument is passed through to the service here, whereas LocalDB
            // filters on clsCommon.glbCountryCode.
            List<MIRETOR.Entity.ServiceChargeRAFGSTRate> serviceChargeRATGSTRate = new List<MIRETOR.Entity.ServiceChargeRAFGSTRate>();
            MIRETOR.Entity.ServiceChargeRAFGSTRate refundGSTDetail = new MIRETOR.Entity.ServiceChargeRAFGSTRate();
            List<RefundGST> lstRefundGST = new List<RefundGST>();
            ProductLicensingClient srvSTaxClient_ST = null;

            try
            {
                srvSTaxClient_ST = new ProductLicensingClient();
                lstRefundGST = srvSTaxClient_ST.GetRefundGSTDetail(countryCode, airlineCode, domInt).ToList();
                // Only the first record is used. An empty answer leaves refundGSTDetail as
                // constructed, which is also what is returned when the call fails.
                if (lstRefundGST.Count > 0)
                {
                    RefundGST tNewGST = lstRefundGST[0];
                    if (cabinClass == "ECONOMY")
                    {
                        refundGSTDetail.ServiceChargeRate = tNewGST.EconomySCGSTRate;
                    }
                    else
                    {
                        refundGSTDetail.ServiceChargeRate = tNewGST.OtherSCGSTRate;
                    }
                    // RAF and RAFRate are copied as received; RAFRate becomes GstOnRAF.
                    refundGSTDetail.RAF = tNewGST.RAF;
                    refundGSTDetail.GstOnRAF = tNewGST.RAFRate;
                }
            }
            catch (FaultException<FaultEx> ex)
            {
                //Log into Error log file
                string _Err = ex.Message.ToString() + "  StackTrace " + ex.StackTrace + " InnerException " + ex.InnerException;
                clsCommon.ErrLog(_Err);
            }
            catch (Exception ex)
            {
                clsCommon.ErrLog(ex);
            }
            finally
            {
                if (srvSTaxClient_ST != null)
                {
                    clsCommon.CloseClient(srvSTaxClient_ST);
                }
            }
            return refundGSTDetail;
        }
    }
}
