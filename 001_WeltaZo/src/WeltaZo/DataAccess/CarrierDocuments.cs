using WeltaZo.Integration.Resources;
using Bx;
using System;
using System.Data;

namespace WeltaZo.DataAccess
{
    internal sealed class CarrierDocuments
    {
        public static void Insert(string carrierAbbreviation, string subject, string name, byte[] document, string documentType, DateTime? expiration)
        {
            // The seven positional markers bind in the order the parameters are added below, not
            // by their names.
            const string qry = @"
insert into CarrierDocuments (CarrierAbbreviation, Subject, Name, Document, DocumentType, Modified, Expiration)
values (?,?,?,?,?,?,?)
;";

            var parameters = new CO();
            parameters.bi("@CarrierAbbreviation", carrierAbbreviation);
            parameters.bi("@Subject", subject);
            parameters.bi("@Name", name);
            parameters.bi("@Document", document);
            parameters.bi("@DocumentType", documentType);
            parameters.bi("@Modified", DateTime.Now);

            if (expiration.HasValue == true)
            {
                // An expiration is stored only when given; otherwise the column gets a typed
                // database null.
                parameters.bi("@Expiration", expiration);
            } else
            {
                parameters.bi("@Expiration", DBNull.Value, typeof(DateTime));                
            }

            BY.Ck(DataSources.WeltaZo, qry, parameters);
        }

        public static void Save(string carrierAbbreviation, string subject, string name, byte[] document, string documentType, DateTime? expiration)
        {
            // Updates the row for this carrier and subject, or inserts it when none matched; the
            // serializable hint and transaction keep two concurrent saves from both inserting.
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

            // Markers are positional, so the parameters follow the statement: seven set values,
            // the two where values, then seven insert values; the suffixes only keep the names
            // distinct.
            var parameters = new CO();
            parameters.bi("@CarrierAbbreviation1", carrierAbbreviation);
            parameters.bi("@Subject1", subject);
            parameters.bi("@Name1", name);
            parameters.bi("@Document1", document);
            parameters.bi("@DocumentType1", documentType);
            // Update and insert each read their own DateTime.Now, so the stored Modified value can
            // differ slightly depending on which branch runs.
            parameters.bi("@Modified1", DateTime.Now);
            if (expiration.HasValue == true)
            {
                parameters.bi("@Expiration1", expiration);
            }
            else
            {
                parameters.bi("@Expiration1", DBNull.Value, typeof(DateTime));
            }

            parameters.bi("@CarrierAbbreviation2", carrierAbbreviation);
            parameters.bi("@Subject2", subject);
            parameters.bi("@CarrierAbbreviation3", carrierAbbreviation);
            parameters.bi("@Subject3", subject);
            parameters.bi("@Name2", name);
            parameters.bi("@Document2", document);
            parameters.bi("@DocumentType2", documentType);
            parameters.bi("@Modified2", DateTime.Now);
            if (expiration.HasValue == true)
            {
                parameters.bi("@Expiration2", expiration);
            }
            else
            {
                parameters.bi("@Expiration2", DBNull.Value, typeof(DateTime));
            }

            BY.Ck(DataSources.WeltaZo, qry, parameters, true, IsolationLevel.Serializable);
        }
        public static void Delete(string carrierAbbreviation, string subject)
        {
            // Removes every document stored for this carrier and subject; nothing happens when
            // none match.
            const string qry = @"
delete from CarrierDocuments where CarrierAbbreviation = ? and Subject = ?";

            var parameters = new CO();
            parameters.bi("@CarrierAbbreviation", carrierAbbreviation);
            parameters.bi("@Subject", subject);

            BY.Ck(DataSources.WeltaZo, qry, parameters);
        }


    }

}
