#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.CarrierModule;
#endif
using WeltaZo.DataAccess;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;
using System.Data;
using System.Linq;
using WeltaZo.Data;

namespace PbiCarrier.Data
{
    internal sealed class PbiCloseData 
    {
        /// <summary>
        /// The numeric close number is stored through its ToString() form.
        /// </summary>
        public static void SetCloseReference(Account account, int closeNumber, string manifestId)
        {
            SetCloseReference(account, closeNumber.ToString(), manifestId);
        }

        public static void SetCloseReference(Account account, string closeNumber, string manifestId)
        {
            // Parameters are positional (?), so they must be added in the same order as the
            // placeholders.
            const string cmdText =
            @"update rstCloseSummary set 
	CloseReference1 = ?
where 
	SiteName = ? and 
	CarrierAbbreviation = ? and 
	AccountNumber = ? and 
	CloseNumber = ?;
";

            var p = new StatementParameters();
            // The manifest id is cut to 64 characters to fit CloseReference1.
            p.Add("@CloseReference1", ((string)manifestId).Truncate(64));
            p.Add("@SiteName", account.SiteName);
            p.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            p.Add("@AccountNumber", account.AccountNumber);
            p.Add("@CloseNumber", closeNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, cmdText, p, true, IsolationLevel.ReadCommitted);
        }

        public static string GetCloseDay(Account account, string closeNumber)
        {
            const string cmdText =
            @"select 
	convert(varchar,CloseDateTime,23) as CloseDay
from 
	rstCloseSummary (nolock)
where 
	SiteName = ? and 
	CarrierAbbreviation = ? and 
	AccountNumber = ? and 
	CloseNumber = ?;
";

            var p = new StatementParameters();
            p.Add("@SiteName", account.SiteName);
            p.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            p.Add("@AccountNumber", account.AccountNumber);
            p.Add("@CloseNumber", closeNumber);

            var closeDay = Database.ExecuteScalar(DataSources.WeltaZo, cmdText, p);
            // Returns null when no close row exists or when CloseDateTime is null.
            if (closeDay == null || closeDay == DBNull.Value)
            {
                return null;
            }
            return closeDay.ToString();
        }
    }
}
