/*
 * Tracks a pending FSMS version change through rstAdminHistory rows with ObjectType 'SiteAccount'
 * and ObjectName 'FsmsVersion'. HasFsmsVersionChanged reports whether any such row still has
 * EventType 'Changed'. ActivateFsmsVersionChange turns those rows into 'Activated' with the
 * server's current time, so afterwards the check returns false until a new 'Changed' row is
 * written.
 */
using System;
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration.Resources;

namespace DSFdx
{
    /// <summary>
    /// SiteAccountHistory
    /// </summary>
    internal sealed class SiteAccountHistory
    {
        private SiteAccountHistory()
        {
        }

        static SiteAccountHistory()
        {
        }

        public static bool HasFsmsVersionChanged()
        {
            // The inner joins to the object-type and event-type tables mean a 'Changed' row is
            // counted only when its type values also exist in those lookup tables.
            const string sql = @"
                            select
	                            Count(HistoryID) 
                            from 
	                            rstAdminHistory 
	                            inner join rstAdminHistoryObjectTypes on ObjectType = HistoryObjectType 
	                            inner join rstAdminHistoryEventTypes on EventType = HistoryEventType 
                            where 
	                            ObjectType = ? and ObjectName = ? and EventType = ?
                            ";

            var parameters = new StatementParameters();
            parameters.Add("@ObjectType", "SiteAccount");
            parameters.Add("@ObjectName", "FsmsVersion");
            parameters.Add("@EventType", "Changed");

            var returnValue = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (returnValue == null || returnValue == DBNull.Value)
            {
                return false;
            }


            return ((int)returnValue) > 0;
        }

        public static void ActivateFsmsVersionChange(string version)
        {
            // Every pending 'Changed' row is updated in one statement, and the version argument is
            // written into the SiteName column.
            const string sql = @"
                        update rstAdminHistory set 
	                        [DateTime] = getdate(),
	                        EventType = 'Activated',
	                        SiteName = ?
                        where 
	                        ObjectType = 'SiteAccount' and ObjectName = 'FsmsVersion' and EventType = 'Changed'
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@version", version);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters);
        }
    }
}
