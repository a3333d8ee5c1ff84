/*
 * Lists carrier account setup status in a paged grid and sends the user from a grid row on to a
 * registration or detail page. The page's two click handlers read the site name and account number
 * labels from the clicked GridView row and redirect with both values URL-encoded in the query
 * string. Two data-source classes, one per carrier, run a filtering stored procedure with
 * one-based page bounds and map each returned row into a data object. Each also stores a total in
 * HttpContext.Current.Items so that GetCount, called later in the same request, can return it. The
 * data objects derive a Status and lists of completed and incomplete setup fields from their own
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.WebControls;
using Extensions = WeltaZo.ManagementConsole.Extensions;
using WeltaZo.ManagementConsole.ViewModels;
using WeltaZo.ManagementConsole.Views;
using WeltaZo.Integration.Resources;
using System.Data.OleDb;

namespace WeltaZo.ManagementConsole.GoLive
{
    public partial class FdxAccountStatus : BasePage
    {

        public FdxAccountStatus()
            : base(string.Empty)
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only reacts to the LinkButton with this exact ID, so other controls wired to the same
        /// handler are ignored.
        /// </summary>
        protected void FdxAccountRegisterButton_Click(object sender, EventArgs e)
        {
            var linkButton = sender as LinkButton;
            if (linkButton != null && linkButton.ID == "FdxAccountRegisterButton")
            {

                // The button sits inside a grid row, so its NamingContainer is that GridViewRow;
                // the cast throws if the button is ever placed outside a GridView row.
                var parent = (System.Web.UI.WebControls.GridViewRow)linkButton.NamingContainer;

                Label siteName = parent.FindControl("SiteName") as Label;
                Label accountNumber = parent.FindControl("AccountNumber") as Label;

                // If either label is missing from the row template, no redirect happens and the
                // postback simply re-renders the page.
                if (siteName != null && accountNumber != null)
                {
                    // The carrier is fixed as FDX; both row values are URL-encoded so spaces or
                    // '&' in a site name cannot split the query string.
                    Response.Redirect(string.Format("~/GoLive/FdxAccountRegistration.aspx?Carrier=FDX&SiteName={0}&AccountNumber={1}",
                        AntiXssEncoder.UrlEncode(siteName.Text), 
                        AntiXssEncoder.UrlEncode(accountNumber.Text)));
                }
            }
        }

        /// <summary>
        /// Same row lookup as the register handler, but it targets the detail view, and the query
        /// string lists the account number first.
        /// </summary>
        protected void FdxAccountView_Click(object sender, EventArgs e)
        {
            var linkButton = sender as LinkButton;
            if (linkButton != null && linkButton.ID == "FdxAccountView")
            {

                var parent = (System.Web.UI.WebControls.GridViewRow)linkButton.NamingContainer;

                Label siteName = parent.FindControl("SiteName") as Label;
                Label accountNumber = parent.FindControl("AccountNumber") as Label;

                if (siteName != null && accountNumber != null)
                {
                    Response.Redirect(string.Format("~/Views/AccountDetailView.aspx?AccountNumber={0}&SiteName={1}",
                        AntiXssEncoder.UrlEncode(accountNumber.Text), 
                        AntiXssEncoder.UrlEncode(siteName.Text)));
                }
            }
        }
    }

    /// <summary>
    /// Serves paged account status rows to a data-bound grid; GetPageData must run before GetCount
    /// in a request because GetCount only reads back what GetPageData stored.
    /// </summary>
    public class LsoAccountStatusDataSource
    {

        public LsoAccountStatusDataSource()
        {

        }

        /// <summary>
        /// The filterText argument is not used; the count comes from the per-request HttpContext
        /// item written by GetPageData, and the method returns 0 when that item is absent or not an
        /// int.
        /// </summary>
        public int GetCount(string filterText)
        {
            var totalRecords = HttpContext.Current.Items["LsoAccountStatusDatasource.GetPageData"];
            if (totalRecords is int)
            {
                return (int)totalRecords;
            }

            return 0;
        }

        /// <summary>
        /// Fetches one page and caches its TotalRecords under a request-scoped key, so the count
        /// lives only for the current HTTP request.
        /// </summary>
        public IEnumerable<LsoAccountStatusData> GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            var result = GetLsoAccountStatus(filterText, startRowIndex, maximumRows);
            HttpContext.Current.Items["LsoAccountStatusDatasource.GetPageData"] = result.TotalRecords;
            return result.data;
        }

        /// <summary>
        /// Opens a new OLE DB connection per call and reads the stored procedure's rows; the
        /// connection, command and reader are disposed by the using blocks even if mapping a row
        /// throws.
        /// </summary>
        public LsoAccountStatusPagedData GetLsoAccountStatus(string filterText, int startRowIndex, int maximumRows)
        {
            using (var conn = new OleDbConnection(Resources.DataSources.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand("pelreto_FilterLsoAccountStatus", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    // The grid passes a zero-based start index, while the procedure takes
                    // one-based inclusive bounds; for example, startRowIndex 20 and maximumRows 10
                    // give pageBegin 21 and pageEnd 30.
                    cmd.Parameters.AddWithValue("@pageBegin", startRowIndex + 1);
                    cmd.Parameters.AddWithValue("@pageEnd", startRowIndex + maximumRows);

                    using (var dr = cmd.ExecuteReader())
                    {
                        var result = new LsoAccountStatusPagedData();

                        List<LsoAccountStatusData> data = new List<LsoAccountStatusData>();
                        while (dr.Read())
                        {
                            var item = new LsoAccountStatusData();
                            item.AccountName = dr["AccountName"].ToString();
                            item.AccountNumber = dr["AccountNumber"].ToString();

                            var lsoMode = dr["LsoMode"].ToString();
                            // A database mode of "Legacy" is exposed as "Internal", which is the
                            // value Status and the field lists test for; any other mode passes
                            // through unchanged.
                            item.AccountMode = lsoMode == "Legacy" ? "Internal" : lsoMode;

                            item.BillingAccountNumber = dr["BillingAccountNumber"].ToString();
                            item.CustomerNumber = dr["CustomerNumber"].ToString();
                            
                            item.FtpPassword = dr["FtpPassword"].ToString();
                            item.FtpUrl = dr["FtpServerName"].ToString();
                            item.FtpUsername = dr["FtpLogin"].ToString();
                            item.SiteName = dr["SiteName"].ToString();

                            // A NULL flag column is read as false; a non-null value goes through
                            // Convert.ToBoolean, which throws if it cannot be converted.
                            item.PlusServiceEnabled = dr["PlusServiceEnabled"] != DBNull.Value && Convert.ToBoolean(dr["PlusServiceEnabled"]);

                            item.SimpleEnabled = dr["IsSimple"] != DBNull.Value && Convert.ToBoolean(dr["IsSimple"]);

                            item.Verified = dr["IsVerified"] != DBNull.Value && Convert.ToBoolean(dr["IsVerified"]);

                            data.Add(item);
                        }

                        // Moves the reader to the second result set and reads its first row, but
                        // no value from it is used here.
                        dr.NextResult();
                        dr.Read();

                        result.data = data;
                        // The reported total is the number of rows mapped into this page, not a
                        // value read from the database.
                        result.TotalRecords = data.Count;

                        return result;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Carrier result holder: one page of rows plus the total that GetPageData caches for GetCount.
    /// </summary>
    public class LsoAccountStatusPagedData
    {
        public List<LsoAccountStatusData> data;
        public int TotalRecords;
    }

    /// <summary>
    /// One row of carrier account setup data; Status, CompletedFields and IncompleteFields are all
    /// computed from AccountMode, CustomerNumber, BillingAccountNumber and Verified.
    /// </summary>
    public class LsoAccountStatusData
    {
        /// <summary>
        /// Caches the computed status after the first non-empty result, so later changes to the
        /// inputs are not reflected.
        /// </summary>
        private string status;

        public string SiteName { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string AccountMode { get; set; }
        public string BillingAccountNumber { get; set; }
        public string CustomerNumber { get; set; }
        /// <summary>
        /// Returns null when AccountMode is neither "LsoWebService" nor "Internal" (compared
        /// case-insensitively); in that case nothing is cached and the status is recomputed on
        /// every read.
        /// </summary>
        public string Status
        {
            get
            {
                // For example, mode "LsoWebService" with Verified false gives "Incomplete"; mode
                // "internal" with CustomerNumber "C1" gives "Completed".
                if (string.IsNullOrEmpty(status))
                {
                    if (string.Compare(AccountMode, "LsoWebService", true) == 0)
                    {
                        if (Verified)
                        {
                            status = "Completed";
                        }
                        else
                        {
                            status = "Incomplete";
                        }
                    }
                    // The two mode checks exclude each other, so at most one branch assigns the
                    // status.
                    if (string.Compare(AccountMode, "Internal", true) == 0)
                    {
                        if (string.IsNullOrEmpty(CustomerNumber))
                        {
                            status = "Incomplete";
                        }
                        else
                        {
                            status = "Completed";
                        }
                    }
                }

                return status;
            }
        }
        /// <summary>
        /// Names the setup steps already done for the current mode; it is empty for any other mode,
        /// and each name also appears in IncompleteFields when that step is not done.
        /// </summary>
        public string[] CompletedFields
        {
            get
            {
                var result = new List<string>();
                // For Internal accounts, only the customer number counts as a setup step.
                if (AccountMode != null && (string.Compare(AccountMode, "Internal", true) == 0&& !string.IsNullOrEmpty(CustomerNumber)))
                {
                    result.Add("Customer Code");
                }
                // For LsoWebService accounts, two steps are checked independently: the billing
                // account number and verification.
                if (AccountMode != null &&  string.Compare(AccountMode, "LsoWebService", true) == 0)
                {
                    if (!string.IsNullOrEmpty(BillingAccountNumber))
                    {
                        result.Add("Billing Account Number");
                    }

                    if (Verified)
                    {
                        result.Add("Account Verification");
                    }
                    
                }

                return result.ToArray();
            }
        }
        /// <summary>
        /// Mirror of CompletedFields: for a given mode, each step name lands in exactly one of the
        /// two arrays.
        /// </summary>
        public string[] IncompleteFields
        {
            get
            {
                var result = new List<string>();

                if (AccountMode != null && AccountMode != null && (string.Compare(AccountMode, "Internal", true) == 0 && string.IsNullOrEmpty(CustomerNumber)))
                {
                    result.Add("Customer Code");
                }

                if (AccountMode != null && AccountMode != null && string.Compare(AccountMode, "LsoWebService", true) == 0)
                {
                    if (string.IsNullOrEmpty(BillingAccountNumber))
                    {
                        result.Add("Billing Account Number");
                    }

                    if (!Verified)
                    {
                        result.Add("Account Verification");
                    }
                }

                return result.ToArray();
            }
        }

        #region LSO Web Service Account Registration
        public string FtpUrl { get; set; }
        public string FtpUsername { get; set; }
        public string FtpPassword { get; set; }
        public bool SimpleEnabled { get; set; }
        public bool PlusServiceEnabled { get; set; }
        public bool Verified { get; set; }
        #endregion
    }



    /// <summary>
    /// FedEx counterpart of the LSO data source, with the same request-scoped count handoff between
    /// GetPageData and GetCount.
    /// </summary>
    public class FdxAccountStatusDatasource
    {
        public FdxAccountStatusDatasource()
        {

        }

        /// <summary>
        /// Returns 0 unless GetPageData has already stored an int total earlier in the same
        /// request.
        /// </summary>
        public int GetCount(string filterText)
        {
            var totalRecords = HttpContext.Current.Items["FdxAccountStatusDatasource.GetPageData"];
            if (totalRecords is int)
            {
                return (int)totalRecords;
            }

            return 0;
        }

        public IEnumerable<FdxAccountStatusData> GetPageData(string filterText, int startRowIndex, int maximumRows)
        {
            var result = GetFdxAccountStatus(filterText,startRowIndex, maximumRows);
            HttpContext.Current.Items["FdxAccountStatusDatasource.GetPageData"] = result.TotalRecords;
            return result.data;
        }

        /// <summary>
        /// Runs the FedEx filter procedure with the same one-based, inclusive page bounds; first
        /// result set is the rows, second holds the total.
        /// </summary>
        public FdxAccountStatusPagedData GetFdxAccountStatus(string filterText, int startRowIndex, int maximumRows)
        {
            using (var conn = new OleDbConnection(Resources.DataSources.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand("pelreto_FilterFdxAccountStatus", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@pageBegin", startRowIndex + 1);
                    cmd.Parameters.AddWithValue("@pageEnd", startRowIndex + maximumRows);

                    using (var dr = cmd.ExecuteReader())
                    {
                        var result = new FdxAccountStatusPagedData();

                        List<FdxAccountStatusData> data = new List<FdxAccountStatusData>();
                        while (dr.Read())
                        {
                            var item = new FdxAccountStatusData();
                            item.AccountName = dr["AccountName"].ToString();
                            item.AccountNumber = dr["AccountNumber"].ToString();
                            item.MeterNumber = dr["MeterNumber"].ToString();
                            item.FwsAccountNumber = dr["FwsAccountNumber"].ToString();
                            item.FwsMeterVersion = dr["FwsMeterVersion"].ToString();
                            item.FwsUserVersion = dr["FwsUserVersion"].ToString();
                            item.MeterType = dr["MeterType"].ToString();
                            item.SiteName = dr["SiteName"].ToString();
                            item.ServerHostName = dr["ServerHostName"].ToString();
                            item.ServerPort = dr["ServerPort"].ToString();
                            item.FwsUserKey = dr["FwsUserKey"].ToString();
                            item.FwsUserPassword = dr["FwsUserPwd"].ToString();
                            // NULL Registered or Subscribed columns become false.
                            item.Registered = dr["Registered"] != DBNull.Value && Convert.ToBoolean(dr["Registered"]);
                            item.Subscribed = dr["Subscribed"] != DBNull.Value && Convert.ToBoolean(dr["Subscribed"]);
                            data.Add(item);
                        }

                        dr.NextResult();
                        dr.Read();

                        result.data = data;
                        // Takes the total from the first column of the second result set; the cast
                        // requires a non-null int there, and an empty second set makes the read
                        // throw.
                        result.TotalRecords = (int)dr[0];

                        return result;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Page of FedEx rows plus the database-reported total row count.
    /// </summary>
    public class FdxAccountStatusPagedData
    {
        public List<FdxAccountStatusData> data;
        public int TotalRecords;
    }


    /// <summary>
    /// FedEx account setup row; meter type decides which connection fields count toward completion,
    /// and MeterNumber is always required.
    /// </summary>
    public class FdxAccountStatusData
    {
        private string status;

        public string SiteName { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        
        #region FedEx web services details

        public string FwsAccountNumber { get; set; }
        public string FwsUserKey { get; set; }
        public string FwsUserPassword { get; set; }
        public string MeterType { get; set; }
        public string MeterNumber { get; set; }
        /// <summary>
        /// WebServiceVersion, MeterVersion and the two RegisteredDate properties split a stored
        /// version string into a leading part and a trailing part.
        /// </summary>
        public string WebServiceVersion
        {
            get { return GetVersion(this.FwsUserVersion); }
        }
        public string WebServiceRegisteredDate
        {
            get { return GetDateTimePart(this.FwsUserVersion); }
        }
        public string MeterVersion {
            get { return GetVersion(this.FwsMeterVersion); }
        }
        public string MeterRegisteredDate
        {
            get { return GetDateTimePart(this.FwsMeterVersion); }
        }
        public string FwsUserVersion { get; set; }
        public string FwsMeterVersion { get; set; }

        /// <summary>
        /// Returns the first three characters, or fewer if the string is shorter; for example
        /// "1234567890" gives "123".
        /// </summary>
        private string GetVersion(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            return new string(value.Take(3).ToArray());
        }

        /// <summary>
        /// Skips the first four characters, so the character at index 3 belongs to neither part;
        /// "1234567890" gives "567890", and any value of four characters or fewer gives an empty
        /// string.
        /// </summary>
        private string GetDateTimePart(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            if (value.Length <= 4) return string.Empty;
            return value.Substring(4);
        }

        #endregion

        /// <summary>
        /// The value is cached once non-empty; it stays null when MeterType is neither FSMS nor FWS
        /// and MeterNumber is present.
        /// </summary>
        public string Status
        {
            get
            {
                if (string.IsNullOrEmpty(status))
                {
                    // An FSMS meter needs both server host and port; an FWS meter needs both user
                    // key and password. MeterType is compared case-insensitively.
                    if( string.Compare(MeterType, "FSMS", true) == 0 )
                    {
                        if (string.IsNullOrEmpty(ServerHostName) || string.IsNullOrEmpty(ServerPort))
                        {
                            status = "Incomplete";
                        }
                        else
                        {
                            status = "Complete";
                        }
                    }
                    if (string.Compare(MeterType, "FWS", true) == 0)
                    {
                        if (string.IsNullOrEmpty(FwsUserKey) || string.IsNullOrEmpty(FwsUserPassword))
                        {
                            status = "Incomplete";
                        }
                        else
                        {
                            status = "Complete";
                        }
                    }
                    // Checked last so that it overrides the meter-type result; for example an FWS
                    // row with full credentials but an empty MeterNumber is "Incomplete".
                    if (string.IsNullOrEmpty(MeterNumber))
                    {
                        status = "Incomplete";
                    }
                }
               
                return status;
            }
        }

        /// <summary>
        /// Lists the finished setup items; "Meter Number" is checked for every meter type, and the
        /// other items depend on MeterType.
        /// </summary>
        public string[] CompletedFields
        {
            get
            {
                var result = new List<string>();

                if (!string.IsNullOrEmpty(MeterNumber))
                {
                    result.Add("Meter Number");
                }
                if (MeterType != null && string.Compare(MeterType, "FSMS", true) == 0)
                {
                    if (!string.IsNullOrEmpty(ServerHostName))
                    {
                        result.Add("Server Host Name");
                    }
                    if (!string.IsNullOrEmpty(ServerPort))
                    {
                        result.Add("Server Port");
                    }
                }
                // For FWS, the credentials count as a single item that is complete only when both
                // key and password are present.
                if (MeterType != null && string.Compare(MeterType, "FWS", true) == 0 && !string.IsNullOrEmpty(FwsUserKey) &&  !string.IsNullOrEmpty(FwsUserPassword))
                {
                    result.Add("User Credentials");
                }

                return result.ToArray();
            }
        }
        /// <summary>
        /// Complement of CompletedFields: for FSMS and FWS rows, each item appears in exactly one
        /// of the two arrays.
        /// </summary>
        public string[] IncompleteFields
        {
            get
            {
                var result = new List<string>();

                if (string.IsNullOrEmpty(MeterNumber))
                {
                    result.Add("Meter Number");
                }
                if (MeterType != null && string.Compare(MeterType, "FSMS", true) == 0)
                {
                    if (string.IsNullOrEmpty(ServerHostName))
                    {
                        result.Add("Server Host Name");
                    }
                    if (string.IsNullOrEmpty(ServerPort))
                    {
                        result.Add("Server Port");
                    }
                }
                if (MeterType != null &&  string.Compare(MeterType, "FWS", true) == 0)
                {
                    if (string.IsNullOrEmpty(FwsUserKey) || string.IsNullOrEmpty(FwsUserPassword))
                    {
                        result.Add("User Credentials");
                    }
                }
                

                return result.ToArray();
            }
        }

        #region FedEx web subscript details

        public bool Registered { get; set; }
        public bool Subscribed { get; set; }

        /// <summary>
        /// The getters are private, so these values are visible only to Status and the field lists,
        /// not to data-binding expressions or other code.
        /// </summary>
        public string ServerHostName { private get; set; }
        public string ServerPort { private get; set; }

        #endregion
    }

}
