using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Data;

namespace WeltaZo.Web.Components.Export
{
    /// <summary>
    /// Ad hoc report that runs usp_CustomPackageExtract for a date range and returns the rows as
    /// spreadsheet bytes.
    /// </summary>
    public class CustomPackageExtractSpreadsheetReportPlugin : IReportPlugin
    {
        /// <summary>
        /// Event that's dispatched when the plugin determines that the generated report will contain no usable data
        /// </summary>
        public event NoDataReturnedDelegate NoDataReturned;
        private readonly ReportIdentifier id;
        private readonly HashSet<InputParameter> parameters;

        /// <summary>
        /// Constructs a Custom Package Extract Spreadsheet Plugin
        /// </summary>
        public CustomPackageExtractSpreadsheetReportPlugin()
        {
            id = new ReportIdentifier
            {
                Name = "Custom Package Extract Spreadsheet",
                ReportGroup = ReportGroup.WeltaZo,
                ReportType = ReportType.Adhoc
            };
            // The parameter set is built once per instance, and GetParameters returns that same
            // set on every call.
            parameters = MakeParameters();
        }

        /// <summary>
        /// Gets the identification information for this plugin instance
        /// </summary>
        public ReportIdentifier GetIdentifier()
        {
            return id;
        }

        /// <summary>
        /// Gets the parameters for this plugin instance
        /// </summary>
        public HashSet<InputParameter> GetParameters()
        {
            return parameters;
        }

        /// <summary>
        /// Generates a report per the specified parameters
        /// </summary>
        public ReportData GetReport(IEnumerable<InputParameter> parameters)
        {
            ReportData answer = new ReportData
                                    {
                                        Format = ReportFormat.Spreadsheet,
                                        Name = id.Name
                                    };

            // The dates are passed on as the raw strings of the BeginDate and EndDate parameters.
            // Key matching is case-sensitive.
            answer.Data = GetCustomPackageExtract(
                parameters.FirstOrDefault(x => x.Key.Equals("BeginDate")).Value,
                parameters.FirstOrDefault(x => x.Key.Equals("EndDate")).Value);

            // An empty extract still returns the ReportData, with a zero-length Data array. The
            // event only tells listeners there is nothing to show.
            if (answer.Data == null || answer.Data.Length == 0)
            {
                if (NoDataReturned != null)
                {
                    NoDataReturned();
                }
            }

            return answer;
        }

        /// <summary>
        /// Retrieves the factory type responsible for validating the parameters for this plugin instance (if any)
        /// </summary>
        public Validator<InputParameter> GetValidator()
        {
            return new InputParameterValidator();
        }

        /// <summary>
        /// Retrieves the CustomPackageExtract that will generate this report
        /// </summary>
        protected virtual byte[] GetCustomPackageExtract(string beginDate, string endDate)
        {
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();

                using(var cmd = new OleDbCommand("usp_CustomPackageExtract", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The OLE DB provider binds stored procedure parameters by position, so this
                    // order must match the procedure's parameter order.
                    cmd.Parameters.Add(new OleDbParameter("@beginDate", OleDbType.Date) { Value = GetShipDateValue(beginDate) });
                    cmd.Parameters.Add(new OleDbParameter("@endDate", OleDbType.Date) { Value = GetShipDateValue(endDate) });

                    using(var adapter = new OleDbDataAdapter(cmd))
                    using (DataTable table = new DataTable())
                    {
                        adapter.Fill(table);
                        // No rows yields an empty array rather than a workbook with only headers,
                        // and GetReport treats that as no data.
                        return table.Rows.Count == 0 ? new byte[0] : SimpleTableExporter.ExportToExcel(table);
                    }
                }
            }
        }

        /// <summary>
        /// Null, empty or unparsable text falls back to today at midnight. Parsing uses the current
        /// culture.
        /// </summary>
        private static DateTime GetShipDateValue(string shipDate)
        {
            return !string.IsNullOrEmpty(shipDate) && DateTime.TryParse(shipDate, out var output)
                ? output
                : DateTime.Today;
        }


        /// <summary>
        /// Constructs a new parameters collection to be supplied to the GetReport method
        /// </summary>
        protected virtual HashSet<InputParameter> MakeParameters()
        {
            var answer = new HashSet<InputParameter>
                             {
                                 new DateTimeInputParameter
                                     {
                                         // The default is today's date as ToShortDateString writes
                                         // it, which GetShipDateValue parses back in the same
                                         // culture.
                                         Key = "BeginDate", Label = "Begin Date", Value = DateTime.Today.ToShortDateString()
                                     },
                                 new DateTimeInputParameter
                                     {
                                         Key = "EndDate", Label = "End Date", Value = DateTime.Today.ToShortDateString()
                                     }
                             };

            return answer;
        }
    }
}
