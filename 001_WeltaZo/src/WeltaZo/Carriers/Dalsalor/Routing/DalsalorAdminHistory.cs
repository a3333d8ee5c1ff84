/*
 * Reads and writes rows in rstAdminHistory through static methods. Each method runs one SQL
 * statement against the WeltaZo data source, and nothing is kept in memory between calls. A
 * DalsalorReady version change counts as pending while a SiteAccount/DalsalorReadyVersion row has
 * EventType Changed; activating a version turns those rows into Activated. SequenceRefresh and
 * MiSequenceRefresh rows follow a shared lifecycle: they are inserted as Activated for each
 * DALSALOR site account, counted while still Activated, then moved to Changed on completion or
 * Cancelled on cancellation. A separate method logs a DAS index rebuild as a Route Data event.
 */
namespace WeltaZo.Carriers.Dalsalor.Routing
{
    using WeltaZo.Data;
    using System;
    using Bx;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Stateless holder of the history statements. The Activate methods store the site account id
    /// in ObjectID, and the Is…Active and Complete methods join back through that column, so those
    /// three steps must keep the same ObjectType and ObjectName strings.
    /// </summary>
    internal sealed class DalsalorAdminHistory
    {
        /// <summary>
        /// Return true if a changed version of DalsalorReady is waiting to be activated; otherwise false
        /// </summary>
        /// <returns></returns>
        public static bool IsDalsalorReadyVersionChangePending()
        {
            // Counts the pending change rows. The inner joins to the object-type and event-type
            // tables mean a row whose type values are missing from those lookup tables is not
            // counted.
            const string Command =
            @"
                            select
	                            Count(HistoryID) 
                            from 
	                            rstAdminHistory 
	                            inner join rstAdminHistoryObjectTypes on ObjectType = HistoryObjectType 
	                            inner join rstAdminHistoryEventTypes on EventType = HistoryEventType 
                            where 
	                            ObjectType = ? and ObjectName = ? and EventType = ?
                            ";

            // The three values are added in the same order as the three ? placeholders in the
            // query.
            var parameters = new StatementParameters();
            parameters.Add("@ObjectType", "SiteAccount");
            parameters.Add("@ObjectName", "DalsalorReadyVersion");
            parameters.Add("@EventType", "Changed");

            object result = Database.ExecuteScalar(DataSources.WeltaZo, Command, parameters);
            // A null or DBNull scalar is treated as "nothing pending".
            if (result == null || result == DBNull.Value) return false;

            // COUNT returns an int, so the cast holds; any count of one or more means a change is
            // waiting.
            return ((int)result > 0);
        }

        /// <summary>
        /// Update the version of DalsalorReady that should be used
        /// </summary>
        /// <param name="version">The new version</param>
        public static void ActivateDalsalorReadyVersion(string version)
        {
            // Turns every Changed DalsalorReadyVersion row into Activated, stamps the current
            // time, and writes the given version into SiteName. Afterwards
            // IsDalsalorReadyVersionChangePending returns false; if no row is Changed, nothing is
            // updated.
            const string Command =
            @"
                        update rstAdminHistory set 
	                        [DateTime] = getdate(),
	                        EventType = 'Activated',
	                        SiteName = ?
                        where 
	                        ObjectType = 'SiteAccount' and ObjectName = 'DalsalorReadyVersion' and EventType = 'Changed'
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@version", version);

            Database.ExecuteNonQuery(DataSources.WeltaZo, Command, parameters);
        }

        /// <summary>
        /// Moves Activated SequenceRefresh rows to Cancelled and stamps the current time, which
        /// makes IsSequenceRefreshActive false afterwards.
        /// </summary>
        public static void CancelSequenceRefresh(string accountNumber)
        {

            // The FROM clause joins only sites and site accounts on the account number. The
            // history rows are not tied to the site account through ObjectID, as they are in
            // CompleteSequenceRefresh, so the WHERE filter on ObjectName and EventType decides
            // which history rows change.
            var commandStr = "update rstAdminHistory set " +
            @"
	[DateTime] = GETDATE(),
	EventType = 'Cancelled'
from 
	rstSites
	inner join rstSiteAccounts on SiteID = Site_ID and AccountNumber = ?
	inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID
where 
	ObjectType = 'SiteAccount' and 
	ObjectName = 'SequenceRefresh' and 
	EventType = 'Activated'
;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, commandStr, parameters);
        }

        /// <summary>
        /// Inserts one Activated row for each DALSALOR site account matching the account number. No
        /// match means no row; several matches mean several rows. UserName holds the current time
        /// as text in "yyyy-mm-dd hh:mi:ss" form (style 120).
        /// </summary>
        public static void ActivateSequenceRefresh(string accountNumber)
        {

            // SiteAccountId is written into ObjectID, which is the column the Is…Active and
            // Complete queries join on to find this account's rows again.
            const string Command =
            @"
                        insert into rstAdminHistory([DateTime],ObjectType, ObjectName, EventType, ObjectID, UserName)
                        select 
	                        GETDATE(),
	                        'SiteAccount',
	                        'SequenceRefresh',
	                        'Activated',
	                        SiteAccountId,
                            convert(varchar,getdate(),120)
                        from 
	                        rstSites
	                        inner join rstSiteAccounts on SiteID = Site_ID and AccountNumber = ?
	                        inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID
                        ;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, Command, parameters);
        }

        /// <summary>
        /// True when at least one SequenceRefresh history row for this account's DALSALOR site account
        /// is still Activated.
        /// </summary>
        public static bool IsSequenceRefreshActive(string accountNumber)
        {
            // Finds the history rows through ObjectID = SiteAccountID, limited to the given
            // account number and to accounts that also have a DALSALOR row.
            const string Command =
            @"
                        select 
	                        COUNT(1)
                        from 
	                        rstAdminHistory 
	                        inner join rstSiteAccounts on ObjectID = SiteAccountID and AccountNumber = ?
	                        inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID 
                        where 
	                        ObjectType = 'SiteAccount' and ObjectName = 'SequenceRefresh' and EventType = 'Activated'
                        ;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, Command, parameters);
            if (result == null || result == DBNull.Value) return false;

            return ((int)result > 0);
        }

        /// <summary>
        /// Moves this account's Activated SequenceRefresh rows to Changed and refreshes DateTime.
        /// Once this runs, IsSequenceRefreshActive returns false until ActivateSequenceRefresh
        /// inserts a new row.
        /// </summary>
        public static void CompleteSequenceRefresh(string accountNumber)
        {

            const string Command =
            @"
                        update rstAdminHistory set 
                            [DateTime] =  GETDATE(),
                            EventType = 'Changed' 
                        from 
                            rstAdminHistory 
                            inner join rstSiteAccounts on ObjectID = SiteAccountID and AccountNumber = ?
                            inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID 
                        where 
                            ObjectType = 'SiteAccount' and ObjectName = 'SequenceRefresh' and EventType = 'Activated'
                        ;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, Command, parameters);
        }

        /// <summary>
        /// Same Cancelled transition as CancelSequenceRefresh, applied to MiSequenceRefresh rows,
        /// with the same join shape.
        /// </summary>
        public static void CancelMiSequenceRefresh(string accountNumber)
        {

            var commandStr = "update rstAdminHistory set " +
            @"
	[DateTime] = GETDATE(),
	EventType = 'Cancelled'
from 
	rstSites
	inner join rstSiteAccounts on SiteID = Site_ID and AccountNumber = ?
	inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID
where 
	ObjectType = 'SiteAccount' and 
	ObjectName = 'MiSequenceRefresh' and 
	EventType = 'Activated'
;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, commandStr, parameters);
        }

        /// <summary>
        /// Inserts one Activated MiSequenceRefresh row per matching DALSALOR site account, with the same
        /// UserName timestamp format as the SequenceRefresh insert.
        /// </summary>
        public static void ActivateMiSequenceRefresh(string accountNumber)
        {

            const string Command =
            @"
                        insert into rstAdminHistory([DateTime],ObjectType, ObjectName, EventType, ObjectID,UserName)
                        select 
	                        GETDATE(),
	                        'SiteAccount',
	                        'MiSequenceRefresh',
	                        'Activated',
	                        SiteAccountId,
                            convert(varchar,getdate(),120)
                        from 
	                        rstSites
	                        inner join rstSiteAccounts on SiteID = Site_ID and AccountNumber = ?
	                        inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID
                        ;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, Command, parameters);
        }

        /// <summary>
        /// Same count as IsSequenceRefreshActive, but for MiSequenceRefresh rows; a null or DBNull
        /// result gives false.
        /// </summary>
        public static bool IsMiSequenceRefreshActive(string accountNumber)
        {
            const string Command =
            @"
                        select 
	                        COUNT(1)
                        from 
	                        rstAdminHistory 
	                        inner join rstSiteAccounts on ObjectID = SiteAccountID and AccountNumber = ?
	                        inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID 
                        where 
	                        ObjectType = 'SiteAccount' and ObjectName = 'MiSequenceRefresh' and EventType = 'Activated'
                        ;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, Command, parameters);
            if (result == null || result == DBNull.Value) return false;

            return ((int)result > 0);
        }

        /// <summary>
        /// Moves Activated MiSequenceRefresh rows to Changed. Unlike CompleteSequenceRefresh, it
        /// leaves DateTime alone, so the row keeps the time it was activated.
        /// </summary>
        public static void CompleteMiSequenceRefresh(string accountNumber)
        {

            const string Command =
            @"
                        update rstAdminHistory set EventType = 'Changed' 
                        from 
                            rstAdminHistory 
                            inner join rstSiteAccounts on ObjectID = SiteAccountID and AccountNumber = ?
                            inner join rstSiteAccountDALSALOR on SiteAccountID = SiteAccount_ID 
                        where 
                            ObjectType = 'SiteAccount' and ObjectName = 'MiSequenceRefresh' and EventType = 'Activated'
                        ;
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@accountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, Command, parameters);
        }

        /// <summary>
        /// Appends one Route Data row marked Changed, with no ObjectID or UserName. Because the
        /// statement has no placeholders, null is passed as the parameter set.
        /// </summary>
        public static void LogDasIndexRebuild()
        {
            string Command = "insert into rstAdminHistory([DateTime],ObjectType, ObjectName, EventType) values (GETDATE(),'Route Data','DALSALOR DAS INDEX REBUILD','Changed');";

            Database.ExecuteNonQuery(DataSources.WeltaZo, Command, null);
        }

    }
}
