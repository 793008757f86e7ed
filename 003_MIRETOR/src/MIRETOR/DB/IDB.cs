/*
 * Declares a data-access contract that returns a list of change-fee rows for a country and
 * airline, and a single ServiceChargeRAFGSTRate for four lookup keys.
 */
using System.Collections.Generic;
using MIRETOR.Entity;
namespace MIRETOR.DB
{
    interface IDB
    {
        List<ChangeFee> GetChangeFeeDetails(string countryCode, string airlineCode);

        ServiceChargeRAFGSTRate GetServiceRAFGSTRates(string countryCode, string cabinClass, string airlineCode, string domInt);
    }
}
