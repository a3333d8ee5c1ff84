/*
 * Stores, upserts and deletes rows in the CarrierDocuments table, each holding a binary document
 * for one carrier abbreviation and subject, all through Database.ExecuteNonQuery against
 * DataSources.WeltaZo. Insert always adds a row. Save updates the row matching carrier and
 * subject, or inserts one when none matched. Delete removes the matching rows. Each statement uses
 * positional ? markers, so parameters bind in the order they are added and their names are only
 * labels.
 */
using WeltaZo.Integration.Resources;
using Bx;
using System;
using System.Data;
using WeltaZo.Data;

namespace WeltaZo.DataAccess
{
    internal sealed class CarrierDocuments
    {
        public static void Insert(string carrierAbbreviation, string subject, string name, byte[] document, string documentType, DateTime? expiration)
        {
            const string qry = @"
insert into CarrierDocuments (CarrierAbbreviation, Subject, Name, Document, DocumentType, Modified, Expiration)
values (?,?,?,?,?,?,?)
;";

            var parameters = new StatementParameters();
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@Subject", subject);
            parameters.Add("@Name", name);
            parameters.Add("@Document", document);
            parameters.Add("@DocumentType", documentType);
            // Modified is stamped from the local clock at call time rather than supplied by the
            // caller.
            parameters.Add("@Modified", DateTime.Now);

            // A null expiration is sent as DBNull typed as DateTime, so the parameter still has a
            // type when it carries no value.
            if (expiration.HasValue == true)
            {
                parameters.Add("@Expiration", expiration);
            } else
            {
                parameters.Add("@Expiration", DBNull.Value, typeof(DateTime));                
            }

            Database.ExecuteNonQuery(DataSources.WeltaZo, qry, parameters);
        }

        public static void Save(string carrierAbbreviation, string subject, string name, byte[] document, string documentType, DateTime? expiration)
        {
            // The update and insert run in one batch. The serializable hint keeps the key range
            // locked, so a concurrent Save for the same carrier and subject cannot insert between
            // this update finding no row and the insert below.
            const string qry = @"
update CarrierDocuments with (serializable)
set
    CarrierAbbreviation = ?,
    Subject = ?,
    Name = ?,
    Document = ?,
    DocumentType = ?,
    Modified = ?,
    Expiration = ?
where
    CarrierAbbreviation = ? and
    Subject = ?
if @@rowcount = 0
begin
    insert into CarrierDocuments (CarrierAbbreviation, Subject, Name, Document, DocumentType, Modified, Expiration)
    values (?,?,?,?,?,?,?)
end";

            // Sixteen parameters in marker order: seven for the set list, two for the where
            // clause, then seven for the insert values.
            var parameters = new StatementParameters();
            parameters.Add("@CarrierAbbreviation1", carrierAbbreviation);
            parameters.Add("@Subject1", subject);
            parameters.Add("@Name1", name);
            parameters.Add("@Document1", document);
            parameters.Add("@DocumentType1", documentType);
            parameters.Add("@Modified1", DateTime.Now);
            if (expiration.HasValue == true)
            {
                parameters.Add("@Expiration1", expiration);
            }
            else
            {
                parameters.Add("@Expiration1", DBNull.Value, typeof(DateTime));
            }

            parameters.Add("@CarrierAbbreviation2", carrierAbbreviation);
            parameters.Add("@Subject2", subject);
            parameters.Add("@CarrierAbbreviation3", carrierAbbreviation);
            parameters.Add("@Subject3", subject);
            parameters.Add("@Name2", name);
            parameters.Add("@Document2", document);
            parameters.Add("@DocumentType2", documentType);
            // Now is read a second time, but only one of the two stamps is written, either by the
            // update or by the insert.
            parameters.Add("@Modified2", DateTime.Now);
            if (expiration.HasValue == true)
            {
                parameters.Add("@Expiration2", expiration);
            }
            else
            {
                parameters.Add("@Expiration2", DBNull.Value, typeof(DateTime));
            }

            // Runs at IsolationLevel.Serializable to match the table hint.
            Database.ExecuteNonQuery(DataSources.WeltaZo, qry, parameters, true, IsolationLevel.Serializable);
        }
        /// <summary>
        /// Removes the rows matching both carrier and subject; when none match, nothing changes.
        /// </summary>
        public static void Delete(string carrierAbbreviation, string subject)
        {
            const string qry = @"
delete from CarrierDocuments where CarrierAbbreviation = ? and Subject = ?";

            var parameters = new StatementParameters();
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@Subject", subject);

            Database.ExecuteNonQuery(DataSources.WeltaZo, qry, parameters);
        }


    }

}
