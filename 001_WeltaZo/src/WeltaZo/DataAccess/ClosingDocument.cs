using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Models;
#endif
using WeltaZo.Integration.Helpers;

namespace WeltaZo.DataAccess
{
    /// <summary>
    /// Entity shape for a row of the ClosingDocument table; nothing in this file reads into it,
    /// since the collection works on raw columns.
    /// </summary>
    internal class ClosingDocument
    {

        private int _ClosingDocumentId;
        private string _SiteName;
        private string _AccountNumber;
        private int _CloseNumber;
        private DateTime _ExpiredAt;
        private int _ClosingDocumentTypeId;
        private string _Name;
        private byte[] _Data;

        public int ClosingDocumentId
        {
            get { return _ClosingDocumentId; }
            set { _ClosingDocumentId = value; }
        }

        public string SiteName
        {
            get { return _SiteName; }
            set { _SiteName = value; }
        }

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; }
        }

        public int CloseNumber
        {
            get { return _CloseNumber; }
            set { _CloseNumber = value; }
        }

        /// <summary>
        /// The table column is ExpiresAt; this property name differs, so any mapping by name will
        /// not line up.
        /// </summary>
        public DateTime ExpiredAt
        {
            get { return _ExpiredAt; }
            set { _ExpiredAt = value; }
        }

        public int ClosingDocumentTypeId
        {
            get { return _ClosingDocumentTypeId; }
            set { _ClosingDocumentTypeId = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

   
        public ClosingDocument()
        {
        }

    }

    /// <summary>
    /// One row of ClosingDocumentType, filled by GetClosingDocumentType from the column of the same
    /// name.
    /// </summary>
    internal class DocumentTypeData
    {

        private int _ClosingDocumentTypeId;
        private string _DocumentType;
        private string _ContentType;
        private string _DefaultFileExtension;

        public int ClosingDocumentTypeId
        {
            get { return _ClosingDocumentTypeId; }
            set { _ClosingDocumentTypeId = value; }
        }

        public string DocumentType
        {
            get { return _DocumentType; }
            set { _DocumentType = value; }
        }

        public string ContentType
        {
            get { return _ContentType; }
            set { _ContentType = value; }
        }

        public string DefaultFileExtension
        {
            get { return _DefaultFileExtension; }
            set { _DefaultFileExtension = value; }
        }

    }

    /// <summary>
    /// Data access for close documents. Owns one connection for its lifetime, so dispose it to
    /// release that connection.
    /// </summary>
    internal class ClosingDocumentCollection : IDisposable
    {
        private bool disposed = false;
        IEnumerable<DocumentTypeData> _documentTypes;
        private readonly WeltaZoConnection dataConnection;

        public ClosingDocumentCollection()
        {
            dataConnection = new WeltaZoConnection(DataSources.WeltaZo);
        }

        /// <summary>
        /// Inserts a new row on every call; nothing checks for an existing document with the same
        /// site, account, close number and name.
        /// </summary>
        public void StoreClosingDocument(string siteName, string accountNumber, int closeNumber, string documentName, Byte[] document, DateTime expiresAt)
        {
            using (IDbCommand cmd = dataConnection.Data.CreateCommand())
            {
                cmd.CommandText = @"insert ClosingDocument(SiteName,AccountNumber,CloseNumber,ExpiresAt,ClosingDocumentTypeId,Name,Data) values (@SiteName,@AccountNumber,@CloseNumber,@ExpiresAt,@ClosingDocumentTypeId,@Name,@Data)";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@AccountNumber", accountNumber));
                cmd.Parameters.Add(new SqlParameter("@CloseNumber", closeNumber));
                // Typed as DateTime so the value goes to SQL Server as a date rather than as
                // inferred text.
                cmd.Parameters.Add(new SqlParameter("@ExpiresAt", SqlDbType.DateTime) { Value = expiresAt });
                // Every stored document gets type id 1, whatever documentName or the content is.
                cmd.Parameters.Add(new SqlParameter("@ClosingDocumentTypeId", 1));
                cmd.Parameters.Add(new SqlParameter("@Name", documentName));
                // SqlDbType.Binary with no size set takes its length from the array, so the whole
                // byte array is sent.
                cmd.Parameters.Add(new SqlParameter("@Data", SqlDbType.Binary) { Value = document });
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// True when at least one row matches all four keys, expired or not; use
        /// ClosingDocumentExpired for validity.
        /// </summary>
        public bool ClosingDocumentExists(string siteName, string accountNumber, int closeNumber, string documentName)
        {
            using (IDbCommand cmd = dataConnection.Data.CreateCommand())
            {
                cmd.CommandText = @"select count(*) from ClosingDocument where siteName = @SiteName and accountNumber = @AccountNumber and closeNumber = @CloseNumber and Name = @DocumentName";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@AccountNumber", accountNumber));
                cmd.Parameters.Add(new SqlParameter("@CloseNumber", closeNumber));
                cmd.Parameters.Add(new SqlParameter("@DocumentName", documentName));
                // count(*) comes back as an int from SQL Server, so the direct cast holds.
                int documentCount = (int)cmd.ExecuteScalar();
                return documentCount > 0;
            }
        }

        /// <summary>
        /// Returns the Data of the first matching row while it is still valid, or null when no row
        /// matches. Only the first row is looked at, because both branches leave the loop.
        /// </summary>
        public byte[] ReceiveClosingDocument(string siteName, string accountNumber, int closeNumber, string documentName)
        {
            using (IDbCommand cmd = dataConnection.Data.CreateCommand())
            {
                cmd.CommandText = "select * from ClosingDocument where siteName = @SiteName and accountNumber = @AccountNumber and closeNumber = @CloseNumber and Name = @DocumentName";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@AccountNumber", accountNumber));
                cmd.Parameters.Add(new SqlParameter("@CloseNumber", closeNumber));
                cmd.Parameters.Add(new SqlParameter("@DocumentName", documentName));
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Round-trips through text, so the parse depends on the current culture
                        // matching the one ToString used.
                        DateTime expiresAt = DateTime.Parse(reader["ExpiresAt"].ToString());
                        // A positive number of minutes left means not yet expired; at or past
                        // ExpiresAt the call throws instead of returning null.
                        if (expiresAt.Subtract(DateTime.Now).TotalMinutes > 0) return reader["Data"] as byte[];
                        else throw new Exception($"Document {documentName} has expired");

                    }
                }
            }
            return null;
        }

        /// <summary>
        /// False both when the document is still valid and when no row or expiry exists, so a
        /// missing document is not reported as expired.
        /// </summary>
        public bool ClosingDocumentExpired(string siteName, string accountNumber, int closeNumber, string documentName)
        {
            DateTime? expiresAt = GetClosingDocumentExpiry(siteName, accountNumber, closeNumber, documentName);
            if (expiresAt != null)
            {
                TimeSpan time = ((DateTime)expiresAt).Subtract(DateTime.Now);
                // Zero or fewer minutes left counts as expired, the same boundary
                // ReceiveClosingDocument uses.
                return time.TotalMinutes <= 0;
            }
            return false;
        }

        /// <summary>
        /// Gives the first non-empty ExpiresAt among matching rows, or null when none matches or
        /// all are NULL.
        /// </summary>
        public DateTime? GetClosingDocumentExpiry(string siteName, string accountNumber, int closeNumber, string documentName)
        {
            using (IDbCommand cmd = dataConnection.Data.CreateCommand())
            {
                cmd.CommandText = "select ExpiresAt from ClosingDocument where siteName = @SiteName and accountNumber = @AccountNumber and closeNumber = @CloseNumber and Name = @DocumentName";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@AccountNumber", accountNumber));
                cmd.Parameters.Add(new SqlParameter("@CloseNumber", closeNumber));
                cmd.Parameters.Add(new SqlParameter("@DocumentName", documentName));
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A database NULL turns into an empty string here, so such rows are
                        // skipped rather than passed to Convert.
                        if (reader["ExpiresAt"].ToString().Length > 0)
                        {
                            return Convert.ToDateTime(reader["ExpiresAt"]);
                        }
                    }
                }
            }
            return null;
        }

               /// <summary>
               /// Purges only this site's rows that expired before midnight today; rows expiring
               /// later today are kept until a later run.
               /// </summary>
               public void DeleteClosingDocuments(string siteName )
        {
            using (IDbCommand cmd = dataConnection.Data.CreateCommand())
            {
                cmd.CommandText = "delete from ClosingDocument where SiteName = @SiteName and ExpiresAt < @d";
                cmd.Parameters.Add(new SqlParameter("@SiteName", siteName));
                cmd.Parameters.Add(new SqlParameter("@d", SqlDbType.DateTime) {Value = DateTime.Today });
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looks up by the exact DocumentType text, and the match is case-sensitive.
        /// </summary>
        public DocumentTypeData GetPDFDocumentType()
        {
            return GetClosingDocumentType("Pdf Report");
        }

        /// <summary>
        /// Loads all types once and caches them on this instance. An empty table leaves the cache
        /// empty, so the query runs again on the next call.
        /// </summary>
        public DocumentTypeData GetClosingDocumentType(string documentType)
        {
            if (_documentTypes == null || _documentTypes.Count() == 0)
            {
                using (IDbCommand cmd = dataConnection.Data.CreateCommand())
                {
                    cmd.CommandText = "select * from ClosingDocumentType";
                   
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        List<DocumentTypeData> dtypes = new List<DocumentTypeData>();
                        while (reader.Read())
                        {
                            dtypes.Add(new DocumentTypeData()
                            {
                                ContentType = reader["ContentType"].ToString(),
                                DefaultFileExtension = reader["DefaultFileExtension"].ToString(),
                                DocumentType = reader["DocumentType"].ToString(),
                                ClosingDocumentTypeId = Convert.ToInt32(reader["ClosingDocumentTypeId"])
                            });
                        }
                        _documentTypes = dtypes;
                    }
                }
            }
            if (_documentTypes == null) return null;
            // Returns null when no type name matches exactly.
            return _documentTypes.FirstOrDefault(x=>x.DocumentType.Equals(documentType));
        }



        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The empty using block disposes the connection, and does nothing when it is
                    // null.
                    using (this.dataConnection) { }
                }
            }
            disposed = true;
        }
        /// <summary>
        /// The finalizer passes false, so it never touches the managed connection, which may
        /// already be finalized.
        /// </summary>
        ~ClosingDocumentCollection() { Dispose(false); }
    }
}
