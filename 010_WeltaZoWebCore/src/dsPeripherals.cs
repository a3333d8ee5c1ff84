namespace WeltaZo.Web.Core
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using WeltaZo.Plugins;
    using WeltaZo.Plugins.Helpers;
    using WeltaZo.Plugins.Settings;
    using WeltaZo.Web.Core.Engine.PeripheralObjects;
    using WeltaZo.Web.Core.Engine.dsPeripherals;

    /// <summary>
    /// Gets information to a PeripheralProfile. 
    /// </summary>
    public class dsPeripherals
    {
        #region Data Members

        //instance of workstation object
        private WeltaZo.Web.Core.Engine.PeripheralObjects.WorkStation workstation =
            new WeltaZo.Web.Core.Engine.PeripheralObjects.WorkStation();

        #endregion

        #region CommonPeripheralType enum

        /// <summary>
        /// Peripheral device types
        /// </summary>
        public enum CommonPeripheralType
        {
            Scale = 0,
            Dimmer = 1,
            LabelPrinter = 2,
            Unknown = 3
        }

        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        public dsPeripherals()
        {
        }

        #region Common Peripheral Methods

        /// <summary>
        /// Gets the records that match the specified parameters.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="workstation">The workstation.</param>
        /// <returns>
        /// A dictionary with the records that match the parameters
        /// </returns>
        public Dictionary<CommonPeripheralType, dsWorkstation> GetCommonPeripherals(string siteName, string workstation)
        {
            // OleDb binds the ? placeholders by position, not by name, so the two parameters added
            // below must stay in the order SiteName then WorkstationName.
            const string SQL =
                @"select 
	PeripheralName,
	PeripheralType,
	Manufacturer,
	ModelNumber,
    rstWorkstationPeripherals.WorkstationPeripheralName,
    rstWorkstationPeripherals.WorkstationPeripheralDesc,
	rstWorkstationPeripherals.Port,
	rstWorkstationPeripherals.BitRate,
	rstWorkstationPeripherals.Parity,
	rstWorkstationPeripherals.DataBits,
	rstWorkstationPeripherals.StopBits,
	rstWorkstationPeripherals.FlowControl,
	rstWorkstationPeripherals.WindowsDeviceName,
	ConnectMode,
	rstWorkstationPeripherals.CmdPrefix,
	rstWorkstationPeripherals.Cmd,
	rstWorkstationPeripherals.CmdSuffix,
	rstWorkstationPeripherals.VendorID,
	rstWorkstationPeripherals.ProductID
from 
	rstPeripherals
	inner join rstWorkstationPeripherals on PeripheralID = rstWorkstationPeripherals.Peripheral_ID
	inner join rstWorkstations on rstWorkstationPeripherals.Workstation_ID = WorkstationID
	inner join rstSiteWorkstations on WorkstationID = rstSiteWorkstations.Workstation_ID 
	inner join rstSites on SiteID = rstSiteWorkstations.Site_ID
where 
	SiteName = ? 
	and WorkstationName = ?
";

            //create a new dictionary and set it all to empy values
            var output = GetCommonPeripheralsDefinition(workstation);

            //get connection string and return results
            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                // The connection, command and reader are all disposed by their using blocks, even
                // when a read throws partway through.
                connection.Open();
                using (var command = new OleDbCommand(SQL, connection))
                {
                    // The "@siteName" and "@workstationName" names are ignored by OleDb; only the
                    // order in which the parameters are added decides which ? each one fills.
                    command.Parameters.AddWithValue("@siteName", siteName);
                    command.Parameters.AddWithValue("@workstationName", workstation);
                    using (var dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Each row gets a fresh object so the entries stored in the dictionary
                            // never share state.
                            var thisWorkstation = new WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation();
                            thisWorkstation.Port = dataReader["Port"].ToString();
                            // A null or non-numeric BitRate or DataBits column becomes 0 rather
                            // than throwing, which matches the zeroes in the empty placeholder.
                            thisWorkstation.BitRate = dataReader["BitRate"].GetNumberOrZero();
                            thisWorkstation.DataBits = dataReader["DataBits"].GetNumberOrZero();
                            thisWorkstation.StopBits = dataReader["StopBits"].GetDecimalOrZero();
                            thisWorkstation.FlowControl = dataReader["FlowControl"].ToString();
                            thisWorkstation.Parity = dataReader["Parity"].ToString();
                            // PeripheralProfileName holds the workstation argument, not a column
                            // from the row, the same as in the empty placeholder.
                            thisWorkstation.PeripheralProfileName = workstation;
                            thisWorkstation.PeripheralName = dataReader["PeripheralName"].ToString();
                            // This flag is how callers tell a peripheral read from the database
                            // apart from the placeholders, which set it to false.
                            thisWorkstation.PeripheralAdded = true;
                            thisWorkstation.ConnectMode = dataReader["ConnectMode"].ToString();
                            thisWorkstation.CmdPrefix = dataReader["CmdPrefix"].ToString();
                            thisWorkstation.Cmd = dataReader["Cmd"].ToString();
                            thisWorkstation.CmdSuffix = dataReader["CmdSuffix"].ToString();
                            thisWorkstation.VendorID = dataReader["VendorID"].ToString();
                            thisWorkstation.ProductID = dataReader["ProductID"].ToString();

                            // If several rows map to the same type, the last row read wins; the
                            // query has no ORDER BY, so which row that is depends on the database.
                            var key = GetCommonPeripheralTypeValue(dataReader["PeripheralType"].ToString());
                            // An Unknown key is not seeded by the definition, so it is added here
                            // only when a row's type matches no prefix; the other three keys are
                            // always present and are simply overwritten.
                            if (!output.ContainsKey(key))
                                output.Add(key, thisWorkstation);
                            else
                                output[key] = thisWorkstation;
                        }
                    }
                }
            }

            // The result always holds Scale, Dimmer and LabelPrinter, even when no rows match.
            // Missing devices come back as placeholders with PeripheralAdded set to false, never
            // as absent keys.
            return output;
        }

       
        #region Helpers

        /// <summary>
        /// Gets the common peripherals definition.
        /// </summary>
        /// <param name="workstation">The workstation.</param>
        /// <returns>A common peripheral definition</returns>
        private static Dictionary<CommonPeripheralType, dsWorkstation> GetCommonPeripheralsDefinition(string workstation)
        {
            // Unknown is left out on purpose, so callers can index these three keys without first
            // checking ContainsKey.
            return new Dictionary<CommonPeripheralType, dsWorkstation>
            {
                { CommonPeripheralType.Scale, MakeEmptyPeripheral(workstation) },
                { CommonPeripheralType.Dimmer, MakeEmptyPeripheral(workstation) },
                { CommonPeripheralType.LabelPrinter,  MakeEmptyPeripheral(workstation) }
            };
        }

        /// <summary>
        /// Makes an empty workstation peripheral
        /// </summary>
        /// <param name="workstation">The workstation.</param>
        /// <returns>
        /// An empty common peripheral
        /// </returns>
        private static dsWorkstation MakeEmptyPeripheral(string workstation)
        {
            // Unlike a database row, PeripheralName here is set to the workstation name, so a
            // placeholder can be recognised by PeripheralAdded being false.
            return new dsWorkstation
            {
                PeripheralAdded = false,
                Port = string.Empty,
                BitRate = 0,
                DataBits = 0,
                StopBits = 0M,
                FlowControl = string.Empty,
                Parity = string.Empty,
                PeripheralProfileName = workstation,
                PeripheralName = workstation,
                ConnectMode = string.Empty,
                CmdPrefix = string.Empty,
                Cmd = string.Empty,
                CmdSuffix = string.Empty,
                VendorID = string.Empty,
                ProductID = string.Empty
            };
        }

        /// <summary>
        /// Gets the common peripheral type value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The matching peripheral type, or Unknown</returns>
        private static CommonPeripheralType GetCommonPeripheralTypeValue(string value)
        {
            // A null, empty or whitespace-only type falls through to Unknown.
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Matching is by a case-insensitive prefix, so "Scale", "scale 2" and "SCALEX" all
                // count as a scale.
                if (value.StartsWith("Scale", StringComparison.InvariantCultureIgnoreCase))
                    return CommonPeripheralType.Scale;

                if (value.StartsWith("Label", StringComparison.InvariantCultureIgnoreCase))
                    return CommonPeripheralType.LabelPrinter;

                // The Dimmer member is chosen by the "Dimensioner" prefix.
                if (value.StartsWith("Dimensioner", StringComparison.InvariantCultureIgnoreCase))
                    return CommonPeripheralType.Dimmer;
            }
            return CommonPeripheralType.Unknown;
        }

        #endregion
        #endregion

        #region GetLabelPrinter

        /// <summary>
        /// Gets the information for workstation label printer(if any)
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="sWorkstation">The workstation name.</param>
        /// <returns>
        /// returns a dsWorkstation struct with the workstation ID, workstation name, and printer (if any)
        /// </returns>
        public WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation GetLabelPrinter(
            string siteName, string sWorkstation)
        {
            // When no printer is configured, the caller gets this default struct, with all fields
            // left at their defaults.
            var wkTemp = new WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation();

            // This replaces the class-level workstation field, so the field always holds whichever
            // peripheral was looked up last.
            workstation = new WeltaZo.Web.Core.Engine.PeripheralObjects.LabelPrinter(siteName, sWorkstation);

            // Only the serial and connection fields are copied here; the command, VendorID and
            // ProductID fields are left at their defaults for label printers.
            if (workstation.PeripheralAdded)
            {
                wkTemp.Port = workstation.Port;
                wkTemp.BitRate = workstation.BitRate;
                wkTemp.DataBits = workstation.DataBits;
                wkTemp.StopBits = workstation.StopBits;
                wkTemp.FlowControl = workstation.FlowControl;
                wkTemp.Parity = workstation.Parity;
                wkTemp.PeripheralProfileName = workstation.PeripheralProfileName;
                wkTemp.PeripheralName = workstation.PeripheralName;
                wkTemp.PeripheralAdded = workstation.PeripheralAdded;
                wkTemp.ConnectMode = workstation.ConnectMode;
            }

            return wkTemp;
        }

        #endregion

        #region GetReportPrinter

        /// <summary>
        /// Gets the information for workstation report printer(if any)
        /// </summary>
        /// <param name="siteName">string siteName.</param>
        /// <param name="sWorkstation">string workstationName.</param>
        /// <returns>
        /// workstation struct with the workstation ID, workstation name, and report printer
        /// extended properties.
        /// </returns>
        public WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation GetReportPrinter(
            string siteName, string sWorkstation)
        {
            var wkTemp = new WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation();

            // As with the label printer, the command and USB identity fields are not copied for a
            // report printer.
            workstation = new WeltaZo.Web.Core.Engine.PeripheralObjects.ReportPrinter(siteName, sWorkstation);
            if (workstation.PeripheralAdded == true)
            {
                wkTemp.Port = workstation.Port;
                wkTemp.BitRate = workstation.BitRate;
                wkTemp.DataBits = workstation.DataBits;
                wkTemp.StopBits = workstation.StopBits;
                wkTemp.FlowControl = workstation.FlowControl;
                wkTemp.Parity = workstation.Parity;
                wkTemp.PeripheralProfileName = workstation.PeripheralProfileName;
                wkTemp.PeripheralName = workstation.PeripheralName;
                wkTemp.PeripheralAdded = workstation.PeripheralAdded;
                wkTemp.ConnectMode = workstation.ConnectMode;
            }
            return wkTemp;
        }

        #endregion

        #region GetScale

        /// <summary>
        /// Gets the information for workstation scale(if any)
        /// </summary>
        /// <param name="siteName">string siteName.</param>
        /// <param name="sWorkstation">string workstationName.</param>
        /// <returns>
        /// ext_workstation struct with the workstation ID, workstation name, and scale extended
        /// properties.
        /// </returns>
        public WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation GetScale(string siteName, string sWorkstation)
        {
            var wkTemp = new WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation();

            // Scale and dimensioner copy the command and VendorID/ProductID fields as well,
            // because they are read from the device and not just printed to.
            workstation = new WeltaZo.Web.Core.Engine.PeripheralObjects.Scale(siteName, sWorkstation);
            if (workstation.PeripheralAdded == true)
            {
                wkTemp.Port = workstation.Port;
                wkTemp.BitRate = workstation.BitRate;
                wkTemp.DataBits = workstation.DataBits;
                wkTemp.StopBits = workstation.StopBits;
                wkTemp.FlowControl = workstation.FlowControl;
                wkTemp.Parity = workstation.Parity;
                wkTemp.PeripheralProfileName = workstation.PeripheralProfileName;
                wkTemp.PeripheralName = workstation.PeripheralName;
                wkTemp.PeripheralAdded = workstation.PeripheralAdded;
                wkTemp.ConnectMode = workstation.ConnectMode;
                wkTemp.CmdPrefix = workstation.CmdPrefix;
                wkTemp.Cmd = workstation.Cmd;
                wkTemp.CmdSuffix = workstation.CmdSuffix;
                wkTemp.VendorID = workstation.VendorID;
                wkTemp.ProductID = workstation.ProductID;
            }
            return wkTemp;
        }

        #endregion

        #region GetDimensioner

        /// <summary>
        /// Gets the information for workstation dimensioner(if any)
        /// </summary>
        /// <param name="siteName">string siteName.</param>
        /// <param name="sWorkstation">string workstationName.</param>
        /// <returns>
        /// WeltaZo workstation struct with the workstation ID, workstation name, and dimensioner
        /// extended properties.
        /// </returns>
        public WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation GetDimensioner(string siteName, string sWorkstation)
        {
            var wkTemp = new WeltaZo.Web.Core.Engine.dsPeripherals.dsWorkstation();

            workstation = new WeltaZo.Web.Core.Engine.PeripheralObjects.Dimensioner(siteName, sWorkstation);
            if (workstation.PeripheralAdded == true)
            {
                wkTemp.Port = workstation.Port;
                wkTemp.BitRate = workstation.BitRate;
                wkTemp.DataBits = workstation.DataBits;
                wkTemp.StopBits = workstation.StopBits;
                wkTemp.FlowControl = workstation.FlowControl;
                wkTemp.Parity = workstation.Parity;
                wkTemp.PeripheralProfileName = workstation.PeripheralProfileName;
                wkTemp.PeripheralName = workstation.PeripheralName;
                wkTemp.PeripheralAdded = workstation.PeripheralAdded;
                wkTemp.ConnectMode = workstation.ConnectMode;
                wkTemp.CmdPrefix = workstation.CmdPrefix;
                wkTemp.Cmd = workstation.Cmd;
                wkTemp.CmdSuffix = workstation.CmdSuffix;
                wkTemp.VendorID = workstation.VendorID;
                wkTemp.ProductID = workstation.ProductID;
            }

            return wkTemp;
        }

        #endregion
      
        #region PrintLabelToPrinter

        /// <summary>
        /// Prints a label file to a printer
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="port">The port.</param>
        /// <param name="content">The contents of the label file to send to the printer</param>
        public void PrintLabelToPrinter(string printerName, string port, byte[] content)
        {
            // Each call creates a new PrintEngine; no print state is kept between calls.
            var print = new PrintEngine();
            print.PrintLabelToPrinter(printerName, port, content);
        }
        #endregion

        #region PrintLabelToPrinter

        /// <summary>
        /// Prints a label on the Label Printer.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="workstationName">Name of the workstation.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="currentPackage">Package number.</param>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="port">The port.</param>
        /// <param name="customPrefix">The custom prefix.</param>
        /// <param name="customSuffix">The custom suffix.</param>
        /// <param name="docTabState">State of the doc tab.</param>
        /// <param name="labelQuantity">The label quantity.</param>
        public void PrintLabelToPrinter(
            string siteName,
            string workstationName,
            string orderNumber,
            string shipmentNumber,
            string currentPackage,
            string printerName,
            string port,
            string customPrefix,
            string customSuffix,
            DocTabFormat docTabState,
            int labelQuantity)
        {
            var print = new PrintEngine();
            print.PrintLabelToPrinter(
                siteName,
                workstationName,
                orderNumber,
                shipmentNumber,
                currentPackage,
                printerName,
                port,
                customPrefix,
                customSuffix,
                docTabState,
                labelQuantity);
        }

        #endregion

        #region PrintLabelToFile

        /// <summary>
        /// Save the Label as a .lbl.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="workstationName">Name of the workstation.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="currentPackage">Name of the current package.</param>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="port">The port.</param>
        /// <param name="customPrefix">The custom prefix.</param>
        /// <param name="customSuffix">The custom suffix.</param>
        /// <param name="docTabState">State of the doc tab.</param>
        public void PrintLabelToFile(
            string siteName,
            string workstationName,
            string orderNumber,
            string shipmentNumber,
            string currentPackage,
            string printerName,
            string port,
            string customPrefix,
            string customSuffix,
            DocTabFormat docTabState)
        {
            var print = new PrintEngine();
            print.PrintLabelToFile(
                siteName,
                workstationName,
                orderNumber,
                shipmentNumber,
                currentPackage,
                printerName,
                port,
                customPrefix,
                customSuffix,
                docTabState);
        }

        #endregion

        #region GetPackageLabel

        /// <summary>
        /// Gets the package label.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="workstationName">Name of the workstation.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="packageNumber">The package number.</param>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="customPrefix">The custom prefix.</param>
        /// <param name="customSuffix">The custom suffix.</param>
        /// <param name="docTabState">State of the doc tab.</param>
        /// <returns>
        /// Shipping Lable for package
        /// </returns>
        public ShippingLabel GetPackageLabel(string siteName, string workstationName, string orderNumber, string shipmentNumber, string packageNumber, string printerName, char[] customPrefix, char[] customSuffix, DocTabFormat docTabState)
        {
            var print = new PrintEngine();
            // The char arrays are turned into strings before the call. The argument passed after
            // printerName is always an empty string in both overloads.
            return print.GetLabelInfo(siteName, workstationName, orderNumber, shipmentNumber, packageNumber, printerName, string.Empty, GetString(customPrefix), GetString(customSuffix), docTabState);
        }

        /// <summary>
        /// Gets the package label.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="workstationName">Name of the workstation.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="packageNumber">The package number.</param>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="customPrefix">The custom prefix.</param>
        /// <param name="customSuffix">The custom suffix.</param>
        /// <param name="docTabState">State of the doc tab.</param>
        /// <returns>
        /// Shipping Label for package
        /// </returns>
        public ShippingLabel GetPackageLabel(string siteName, string workstationName, string orderNumber, string shipmentNumber, string packageNumber, string printerName, string customPrefix, string customSuffix, DocTabFormat docTabState)
        {
            var print = new PrintEngine();

            return print.GetLabelInfo(siteName, workstationName, orderNumber, shipmentNumber, packageNumber, printerName, string.Empty, customPrefix, customSuffix, docTabState);
        }

        private static string GetString(char[] value)
        {
            // A null or empty array gives an empty string instead of throwing.
            if (value != null && value.Length > 0)
                return new string(value, 0, value.Length);
            return String.Empty;
        }
        #endregion
    }
}
