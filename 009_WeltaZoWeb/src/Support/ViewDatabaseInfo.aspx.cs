/*
 * Shows a database snapshot in five grids: version details, data files, sizes of a fixed set of
 * tables, stored procedures and views. GetDbInfo runs one SQL batch whose five result sets arrive
 * in that order, and DbInfo exposes them by position. BindGrids binds each grid and then disposes
 * the wrapper, which disposes the DataSet. Binding happens only on the first request, not on
 * postbacks.
 */
using System;
using System.Data;

namespace WeltaZo.Web.Support
{
    public partial class ViewDatabaseInfo : SupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindGrids();
            }
        }

        /// <summary>
        /// Each DataBind reads its table at once, so disposing the DataSet when the using block
        /// ends does not empty the grids.
        /// </summary>
        protected void BindGrids()
        {
            using (var info = GetDbInfo())
            {
                DbVersionInfo.DataSource = info.Version;
                DbVersionInfo.DataBind();

                DbFileSizeInfo.DataSource = info.Files;
                DbFileSizeInfo.DataBind();

                DbTableSizeInfo.DataSource = info.Tables;
                DbTableSizeInfo.DataBind();

                DbProcedureInfo.DataSource = info.Procedures;
                DbProcedureInfo.DataBind();

                DbViewInfo.DataSource = info.Views;
                DbViewInfo.DataBind();
            }
        }

        protected DbInfo GetDbInfo()
        {
            // The order of the five statements must match DbInfo's Tables[0] to Tables[4];
            // inserting or removing a statement shifts every later grid. File sizes are in 8 KB
            // pages, so size/128.0 gives MB; for example, 2560 pages is 20.00 MB. Physical names
            // are cut to the last path segment, so D:\Data\x.mdf shows as ...\x.mdf. Only the
            // twelve listed tables are sized, in pos order. A listed table that does not exist
            // drops out through the inner join.
            const string sql = @"
--Support DB Info
-- version 
select 
	DB_NAME() [Database Name],
	DBVersion as [WeltaZo DB Version],
    @@SERVERNAME [Server Name],
    @@version [Database Version]
from 
	rstSystem
;
-- Database file Size 
SELECT 
	f.name AS [File Name (logical)] , 
	case when CHARINDEX('\', REVERSE(f.physical_name)) > 0 
		then '...\' + RIGHT(f.physical_name, CHARINDEX('\', REVERSE(f.physical_name)) - 1) 
		else f.physical_name
	end AS [File Name (physical)],
	CAST((f.size/128.0) AS DECIMAL(15,2)) AS [Total Size in MB],
	CAST(f.size/128.0 - CAST(FILEPROPERTY(f.name, 'SpaceUsed') AS int)/128.0 AS DECIMAL(15,2)) AS [Available Space In MB], 
	[file_id], fg.name AS [Filegroup Name]
FROM 
	sys.database_files AS f WITH (NOLOCK) 
	LEFT OUTER JOIN sys.data_spaces AS fg WITH (NOLOCK) ON f.data_space_id = fg.data_space_id OPTION (RECOMPILE)
;
-- Table size 
select 
	v.FriendlyName,
    t.NAME AS TableName,
    s.Name AS SchemaName,
    p.rows AS RowCounts,
    SUM(a.total_pages) * 8 AS TotalSpaceKB, 
    SUM(a.used_pages) * 8 AS UsedSpaceKB, 
    (SUM(a.total_pages) - SUM(a.used_pages)) * 8 AS UnusedSpaceKB
from 
	(
		select 1 as pos, 'rstSites' as InternalName, 'Sites' as FriendlyName union 
		select 2 as pos, 'rstOrders' as InternalName, 'Orders' as FriendlyName union 
		select 3 as pos, 'rstShipments' as InternalName, 'Shipments' as FriendlyName union 
		select 4 as pos, 'rstPackages' as InternalName, 'Packages' as FriendlyName union 
		select 5 as pos, 'rstPackageSpecialServices' as InternalName, 'Pkg SS' as FriendlyName union 
		select 6 as pos, 'rstShipmentSpecialServices' as InternalName, 'Shpmt SS' as FriendlyName union 
		select 7 as pos, 'rstNegRates' as InternalName, 'Neg Rates' as FriendlyName union 
        select 8 as pos, 'rstNegResRates' as InternalName, 'Neg Res Rates' as FriendlyName union 
		select 9 as pos, 'rstCorpRates' as InternalName, 'Corp Rates' as FriendlyName union 
        select 10 as pos, 'rstCorpResRates' as InternalName, 'Corp Res Rates' as FriendlyName union 
		select 11 as pos, 'rstSpecialServicesNegRates' as InternalName, 'Neg Rates SS' as FriendlyName union 
		select 12 as pos, 'rstFreightPubRates' as InternalName, 'Freight Rates' as FriendlyName  
	) v
	inner join sys.tables t on v.InternalName = t.name
	inner join sys.indexes i ON t.OBJECT_ID = i.object_id
	inner join sys.partitions p ON i.object_id = p.OBJECT_ID AND i.index_id = p.index_id
	inner join sys.allocation_units a ON p.partition_id = a.container_id
	left outer join sys.schemas s ON t.schema_id = s.schema_id
where 
	t.is_ms_shipped = 0 and 
    i.OBJECT_ID > 255 
group by 
    v.FriendlyName,
	t.Name, 
	s.Name, 
	p.[rows],
	v.pos
order by 
    v.pos
;
--Procedures 
select 
	t.SPECIFIC_NAME as ProcedureName,
	t.SPECIFIC_SCHEMA as SchemaName,
	t.CREATED,
	t.LAST_ALTERED  
from 
	INFORMATION_SCHEMA.ROUTINES t
where 
	t.routine_type = 'PROCEDURE' and 
	t.SPECIFIC_NAME like 'pelreto%'
order by 
	t.SPECIFIC_NAME
;
--Views
select 
	t.name as ViewName,
	SCHEMA_NAME(t.schema_id) AS SchemaName,
	t.create_date as CREATED,
	t.modify_date as LAST_ALTERED
from 
	sys.views t
order by 
	t.name
;
";

            using (var conn = new System.Data.OleDb.OleDbConnection(Plugins.Connections.WeltaZo))
            {
                conn.Open();
                var results = new DataSet();
                using (var adapter = new System.Data.OleDb.OleDbDataAdapter(sql, conn))
                {
                    adapter.Fill(results);
                    return new DbInfo(results);
                }
            }
        }

        /// <summary>
        /// Each property returns its result set by position, or null when the batch produced fewer
        /// tables.
        /// </summary>
        protected class DbInfo : IDisposable
        {
            private bool disposed;

            private DataSet results;

            public DbInfo(DataSet results)
            {
                this.results = results;
            }

            public DataTable Version
            {
                get { return results != null && results.Tables.Count >= 1 ? results.Tables[0] : null; }
            }

            public DataTable Files
            {
                get { return results != null && results.Tables.Count >= 2 ? results.Tables[1] : null; }
            }

            public DataTable Tables
            {
                get { return results != null && results.Tables.Count >= 3 ? results.Tables[2] : null; }
            }

            public DataTable Procedures
            {
                get { return results != null && results.Tables.Count >= 4 ? results.Tables[3] : null; }
            }

            public DataTable Views
            {
                get { return results != null && results.Tables.Count >= 5 ? results.Tables[4] : null; }
            }

            /// <summary>
            /// Explicit disposal releases the DataSet and stops the finalizer from running later.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The DataSet is touched only when disposing is true, never from the finalizer. The
            /// empty using block disposes results and is skipped when results is null.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!disposed)
                {
                    if (disposing)
                    {
                        // Free managed objects.
                        using (results)
                        {
                        }
                    }
                }
                disposed = true;
            }

            ~DbInfo()
            {
                Dispose(false);
            }
        }
    }
}
