using WeltaZo.Plugins.Data;
using WeltaZo.Plugins.Data.Dapper;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Plugins.Utility;
#endif
using System;
using System.Linq;

namespace WeltaZo.Plugins.MessageState
{
    /// <summary>
    /// Holds one connection helper for its whole life. Dispose the controller to release it.
    /// </summary>
    public class MessageStateController : IDisposable
    {
        private bool disposed = false;
        private readonly ConnectionHelper dbConnection;

        public MessageStateController()
        {
            dbConnection = new ConnectionHelper(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo));
        }

        public void Add(string id, string content, string category, DateTime expiresAt, byte[] message)
        {
            var cmd = new MessageState() { ID = id, Content = content, Category = category, ExpiresAt = expiresAt, Data = message };
            // The delete and the insert run as one batch, so Add replaces any row with the same
            // ID. It acts as an upsert rather than failing on a duplicate.
            dbConnection.Current.Execute("if exists(select 1 from MessageState where ID = @ID) begin delete MessageState where ID = @ID end " +
                "insert MessageState(ID,Content,Category,ExpiresAt,Data) values (@ID,@Content,@Category,@ExpiresAt,@Data)", cmd);
        }

        public bool Exists(string id)
        {
            return dbConnection.Current.Query<int>("if exists(select 1 from MessageState where ID = @ID) begin select 1 Found end else begin select 0 Found end", new {ID = id }).First() > 0;
        }

        public byte[] Get(string id)
        {
            var message = dbConnection.Current.Query<MessageState>("select * from MessageState where ID = @ID", new { ID = id }).FirstOrDefault();
            if (message != null)
            {
                // A row past ExpiresAt returns null, just like a missing row. The row itself stays
                // until RemoveExpired runs.
                TimeSpan remainingTime = message.ExpiresAt.Subtract(DateTime.Now);
                if (remainingTime.TotalMinutes > 0)
                    return message.Data;
            }

            return null;
        }

        public void Delete(string id)
        {
            dbConnection.Current.Execute("if exists(select 1 from MessageState where ID = @ID) begin delete MessageState where ID = @ID end", new { ID = id });
        }

        public bool IsExpired(string id)
        {
            // A missing ID counts as not expired, so this cannot tell a missing row from a live
            // one. Use Exists for that.
            DateTime? exp = GetMessageStateExpiration(id);
            if (exp != null)
            {
                TimeSpan remainingTime = exp.Value.Subtract(DateTime.Now);
                return remainingTime.TotalMinutes <= 0;
            }

            return false;
        }

        public DateTime? GetMessageStateExpiration(string id)
        {
            return dbConnection.Current.Query<DateTime?>("select ExpiresAt from MessageState where ID = @ID", new { ID = id }).FirstOrDefault();
        }

        public void RemoveExpired()
        {
            // Uses a strict less-than. A row expiring exactly now is kept here, although Get
            // already returns null for it.
            dbConnection.Current.Execute("if exists(select 1 from MessageState where ExpiresAt < @d) begin delete from MessageState where ExpiresAt < @d end", new {d = DateTime.Now});
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Disposes the helper only on an explicit Dispose. The finalizer path skips it,
                // because managed objects may already be finalized.
                if (disposing)
                {
                    // dispose managed state (managed objects).
                    if (dbConnection != null)
                        using (dbConnection)
                        { }
                }
            }
            disposed = true;
        }

        ~MessageStateController()
        {
            Dispose(false);
        }
    }

    
}
