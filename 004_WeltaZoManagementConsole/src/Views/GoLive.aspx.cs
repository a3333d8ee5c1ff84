/*
 * Builds a go-live readiness checklist from row counts in the WeltaZo database and from carrier
 * account checks. On the first request InitializeData runs each Set method, which calls its
 * matching Get query and toggles a problem panel, an add button and a value label.
 * SetSystemOverview then runs the five core queries again and shows the ready panel only when
 * users, workstations, site accounts, printers and at least one company carrier row all exist. The
 * FDX, DALSALOR, LSO and POS checks drive only their own ready and problem panels and do not
 * affect the overall status.
 */
using System;
using System.Data.OleDb;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Integration.Resources;
using WeltaZo.ManagementConsole.Carriers.FedEx;

namespace WeltaZo.ManagementConsole.Views
{
  public class GoLive : BasePage
  {
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl SYSTEMReady;
    protected System.Web.UI.HtmlControls.HtmlGenericControl SYSTEMProblem;
    protected System.Web.UI.HtmlControls.HtmlGenericControl LicenseProblem;
    protected System.Web.UI.WebControls.Label LicenseStatus;
    protected System.Web.UI.WebControls.LinkButton AddLicenseButton;
    protected System.Web.UI.HtmlControls.HtmlGenericControl UsersProblem;
    protected System.Web.UI.WebControls.Label UserCount;
    protected System.Web.UI.WebControls.LinkButton AddUserButton;
    protected System.Web.UI.HtmlControls.HtmlGenericControl AccountsProblem;
    protected System.Web.UI.WebControls.Label AccountCount;
    protected System.Web.UI.WebControls.LinkButton AddAccountButton;
    protected System.Web.UI.HtmlControls.HtmlGenericControl WorkstationsProblem;
    protected System.Web.UI.WebControls.Label WorkstationCount;
    protected System.Web.UI.WebControls.LinkButton AddWorkstationButton;
    protected System.Web.UI.HtmlControls.HtmlGenericControl PrintersProblem;
    protected System.Web.UI.WebControls.Label PrinterCount;
    protected System.Web.UI.WebControls.LinkButton AddPrinterButton;
    protected System.Web.UI.WebControls.HyperLink SiteInfoRptLink;
    protected System.Web.UI.HtmlControls.HtmlGenericControl FDXReady;
    protected System.Web.UI.HtmlControls.HtmlGenericControl FDXProblem;
    protected System.Web.UI.HtmlControls.HtmlGenericControl DALSALORReady;
    protected System.Web.UI.HtmlControls.HtmlGenericControl DALSALORProblem;
    protected System.Web.UI.HtmlControls.HtmlGenericControl LSOReady;
    protected System.Web.UI.HtmlControls.HtmlGenericControl LSOProblem;
    protected System.Web.UI.HtmlControls.HtmlGenericControl POSReady;
    protected System.Web.UI.HtmlControls.HtmlGenericControl POSProblem;

    public GoLive() : base(TabNames.Accounts) { }

    protected void Page_Load(object sender, EventArgs e)
    {
      // The queries run only on the initial request. A postback skips them all.
      if (!IsPostBack)
      {
        this.InitializeData();
      }
    }

    protected void InitializeData()
    {
      this.SetUserCount();
      this.SetWorkstationCount();
      this.SetAccountCount();
      this.SetLicenseStatus();
      this.SetPrinterCount();
      this.SetFdxStatus();
      this.SetDalsalorStatus();
      this.SetLsoStatus();
      this.SetPOSStatus();
      // Runs last, but the order does not matter, because it reads the database again instead of
      // the labels set above.
      this.SetSystemOverview();
    }

    /// <summary>
    /// Needs all five checks to pass. For example, 3 users, 1 workstation, 2 accounts and a license
    /// with 0 printers shows SYSTEMProblem. Each Get call opens its own connection, so this adds
    /// five more round trips to the ones made by the Set methods.
    /// </summary>
    protected void SetSystemOverview()
    {
      var userCount = this.GetUserCount();
      var workstationCount = this.GetWorkstationCount();
      var accountCount = this.GetAccountCount();
      var license = this.GetLicenseStatus();
      var printerCount = this.GetPrinterCount();

      if ((userCount >= 1) && (workstationCount >= 1) && (accountCount >= 1) && license && (printerCount >= 1))
      {
        this.SYSTEMReady.Visible = true;
        this.SYSTEMProblem.Visible = false;
      }
      else
      {
        this.SYSTEMReady.Visible = false;
        this.SYSTEMProblem.Visible = true;
      }
    }

    /// <summary>
    /// A count of zero shows the problem panel and the add button and hides the count label. A
    /// nonzero count hides the panel and the button, but it never sets the label visible, so the
    /// label keeps the visibility it was given in markup.
    /// </summary>
    protected void SetUserCount()
    {
      var userCount = this.GetUserCount();
      this.UserCount.Text = userCount.ToString();

      if (userCount == 0)
      {
        this.UsersProblem.Visible = true;
        this.AddUserButton.Visible = true;
        this.UserCount.Visible = false;
      }
      else
      {
        this.UsersProblem.Visible = false;
        this.AddUserButton.Visible = false;
      }
    }

    /// <summary>
    /// Same zero and nonzero handling as SetUserCount, applied to rstWorkstations.
    /// </summary>
    protected void SetWorkstationCount()
    {
      var workstationCount = this.GetWorkstationCount();
      this.WorkstationCount.Text = workstationCount.ToString();

      if (workstationCount == 0)
      {
        this.WorkstationsProblem.Visible = true;
        this.AddWorkstationButton.Visible = true;
        this.WorkstationCount.Visible = false;
      }
      else
      {
        this.WorkstationsProblem.Visible = false;
        this.AddWorkstationButton.Visible = false;
      }
    }

    /// <summary>
    /// Same zero and nonzero handling as SetUserCount, applied to rstSiteAccounts.
    /// </summary>
    protected void SetAccountCount()
    {
      var accountCount = this.GetAccountCount();
      this.AccountCount.Text = accountCount.ToString();

      if (accountCount == 0)
      {
        this.AccountsProblem.Visible = true;
        this.AddAccountButton.Visible = true;
        this.AccountCount.Visible = false;
      }
      else
      {
        this.AccountsProblem.Visible = false;
        this.AddAccountButton.Visible = false;
      }
    }

    /// <summary>
    /// "Missing" shows the problem panel and the add button. "Ready" hides only the problem panel
    /// and leaves AddLicenseButton at its markup visibility, unlike the count methods.
    /// </summary>
    protected void SetLicenseStatus()
    {
      var license = this.GetLicenseStatus();
      this.LicenseStatus.Text = license ? "Ready" : "Missing";

      if (!license)
      {
        this.LicenseProblem.Visible = true;
        this.AddLicenseButton.Visible = true;
        this.LicenseStatus.Visible = false;
      }
      else
      {
        this.LicenseProblem.Visible = false;
      }
    }

    /// <summary>
    /// Same zero and nonzero handling as SetUserCount, applied to rstPeripherals.
    /// </summary>
    protected void SetPrinterCount()
    {
      var printerCount = this.GetPrinterCount();
      this.PrinterCount.Text = printerCount.ToString();

      if (printerCount == 0)
      {
        this.PrintersProblem.Visible = true;
        this.AddPrinterButton.Visible = true;
        this.PrinterCount.Visible = false;
      }
      else
      {
        this.PrintersProblem.Visible = false;
        this.AddPrinterButton.Visible = false;
      }
    }

    protected void SetFdxStatus()
    {
      if (this.GetFDXAccountStatus())
      {
        this.FDXReady.Visible = true;
        this.FDXProblem.Visible = false;
      }
      else
      {
        this.FDXReady.Visible = false;
        this.FDXProblem.Visible = true;
      }
    }

    protected void SetDalsalorStatus()
    {
      if (this.GetDALSALORAccountStatus())
      {
        this.DALSALORReady.Visible = true;
        this.DALSALORProblem.Visible = false;
      }
      else
      {
        this.DALSALORReady.Visible = false;
        this.DALSALORProblem.Visible = true;
      }
    }

    protected void SetLsoStatus()
    {
      if (this.GetLSOAccountStatus())
      {
        this.LSOReady.Visible = true;
        this.LSOProblem.Visible = false;
      }
      else
      {
        this.LSOReady.Visible = false;
        this.LSOProblem.Visible = true;
      }
    }

    /// <summary>
    /// This check is the only one that does not query the database here. It asks DSGoLiveProcessor
    /// about "POS" in "Production" and shows exactly one of the two panels.
    /// </summary>
    private void SetPOSStatus()
    {
      if (WeltaZo.ManagementConsole.GoLive.DSGoLiveAPI.DSGoLiveProcessor.IsAuthStatusValid("POS", "Production"))
      {
        POSReady.Visible = true;
        POSProblem.Visible = false;
      }
      else
      {
        POSReady.Visible = false;
        POSProblem.Visible = true;
      }
    }

    /// <summary>
    /// ExecuteScalar returns object, so the unboxing cast needs the provider to return the count as
    /// Int32. The using blocks close the connection even when the query throws.
    /// </summary>
    protected int GetUserCount()
    {
      var sql = "select count(*) from rstUsers";
      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          return (int)selectCommand.ExecuteScalar();
        }
      }
    }

    protected int GetWorkstationCount()
    {
      var sql = "select count(*) from rstWorkstations";
      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          return (int)selectCommand.ExecuteScalar();
        }
      }
    }

    protected int GetAccountCount()
    {
      var sql = "select count(*) from rstSiteAccounts";
      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          return (int)selectCommand.ExecuteScalar();
        }
      }
    }

    /// <summary>
    /// Any row in rstCompanyCarriers counts as a license. For example, a count of 1 gives true and
    /// a count of 0 gives false.
    /// </summary>
    protected bool GetLicenseStatus()
    {
      var sql = "select count(*) from rstCompanyCarriers";
      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          return (int)selectCommand.ExecuteScalar() > 0;
        }
      }
    }

    protected int GetPrinterCount()
    {
      var sql = "select count(*) from rstPeripherals";
      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          return (int)selectCommand.ExecuteScalar();
        }
      }
    }

    /// <summary>
    /// Counts FDX accounts that are usable in either meter mode. FSMS rows need a server host and
    /// port. FWS rows need a user key, a password and Registered = 1. count(*) always yields one
    /// row, so the null branch only applies if no value comes back at all.
    /// </summary>
    protected bool GetFDXAccountStatus()
    {
      var sql = "select count(*) from rstSiteAccountFDX where (MeterType = 'FSMS' and ServerHostName is not null and ServerPort is not null) or (MeterType = 'FWS' and FwsUserKey is not null and FwsUserPwd is not null and Registered = 1)";

      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          var result = selectCommand.ExecuteScalar();
          if(result != null)
          {
            return (int)result > 0;
          }

          return false;
        }
      }
    }

    /// <summary>
    /// This query selects a literal 1 rather than a count. ExecuteScalar returns the first column
    /// of the first row, or null when no row has CommissionStatus 'M', and the null case gives
    /// false.
    /// </summary>
    protected bool GetDALSALORAccountStatus()
    {
      var sql = "select 1 from rstSiteAccountDALSALOR where CommissionStatus = 'M'";
      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          var result = selectCommand.ExecuteScalar();
          if (result != null)
          {
            return (int)result > 0;
          }

          return false;
        }
      }

    }

    protected bool GetLSOAccountStatus()
    {
      // Web-service accounts must be verified. Legacy accounts need a customer number, and NULLIF
      // turns an empty string into NULL so that '' counts as missing.
      var sql = "select count(1) from rstSiteAccountLSO where (IsVerified = 1 AND LsoMode='LsoWebService') OR (NULLIF(CustomerNumber,'') IS NOT NULL  AND LsoMode='Legacy')";
      using (var selectConnection = new OleDbConnection(DataSources.WeltaZo))
      {
        selectConnection.Open();
        using (var selectCommand = new OleDbCommand(sql, selectConnection))
        {
          var result = selectCommand.ExecuteScalar();
          if (result != null)
          {
            return (int)result > 0;
          }

          return false;
        }
      }
    }
  }
}
