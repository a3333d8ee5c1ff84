/*
 * Looks up how one service code maps to label and mail settings in rstServiceMapEnd and returns
 * them as a cUD.cVI, or null when the code has no row. GetServiceMap runs the query and builds the
 * object, and ToNullableString normalizes the columns that may be blank.
 */
using System;
using Bx;
using WeltaZo.Integration.Resources;
using cUD;
using WeltaZo.Data;

namespace WeltaZo.End.Persistence
{
    internal sealed class ServiceMapRepository
    {
        private ServiceMapRepository()
        {
        }

        /// <summary>
        /// Gets the service map for a given endicia service
        /// </summary>		
        /// <param name="serviceCode">Service code</param>
        public static cUD.cVI GetServiceMap(string serviceCode)
        {
            #region Query
            string query =
                @"
                        select 
	                        ServiceCode,
	                        LabelType,
	                        LabelSubType,
	                        MailClass,
	                        MailPieceShape,
                            IntegratedFormType,
	                        PackageTypeIndicator,
                            SortType,
                            EntryFacility
                        from 
	                        rstServiceMapEnd
                        where 
	                        ServiceCode = ?
                            ";
            #endregion
            // The single ? marker takes the service code.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@serviceCode",serviceCode);
            using(System.Data.IDataReader dataReader = Database.ExecuteReader(DataSources.WeltaZo,query,parameters))
            {

                // A code with no row gives null. When several rows share a code, only the first is
                // used.
                if (!dataReader.Read()) return null;

                // Columns read with ToString turn a database null into an empty string. Columns
                // passed through ToNullableString turn null, empty or blank text into null.
                return new cUD.cVI(dataReader["ServiceCode"].ToString())
                {
                    cbt = dataReader["LabelType"].ToString(),
                    cVR = ToNullableString(dataReader["LabelSubType"]),
                    byV = dataReader["MailClass"].ToString(),
                    cVV = dataReader["MailPieceShape"].ToString(),
                    cVY = dataReader["IntegratedFormType"].ToString(),
                    cWb = ToNullableString(dataReader["PackageTypeIndicator"]),
					dalneNor = ToNullableString(dataReader["SortType"]),
                    cWh = ToNullableString(dataReader["EntryFacility"])
                };
            }
        }

        /// <summary>
        /// Returns the trimmed text of a value, or null when it is missing or empty
        /// </summary>
        private static string ToNullableString(object value)
        {
            // For example, DBNull gives null, "  " trims to empty and gives null, and " A1 " gives
            // "A1".
            if (value == null || value == DBNull.Value) return null;

            string text = value.ToString().Trim();
            if (text.Length <= 0) return null;

            return text;
        }
    }
}
