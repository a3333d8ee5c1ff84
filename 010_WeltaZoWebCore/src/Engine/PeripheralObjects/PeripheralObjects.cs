/*
 * Loads one peripheral's connection settings for a site and workstation into a flat set of
 * properties. The Scale constructor builds a Peripheral for the "Scale" kind, keeps it in the
 * inherited field, and copies its serial, command and USB identifier values into the WorkStation
 * properties.
 */
using System;
using static WeltaZo.Web.Core.Environment.DSTemplate;
using static WeltaZo.Web.Core.Globals;


namespace WeltaZo.Web.Core.Engine.PeripheralObjects
{
    public class Scale : WorkStation
    {
        /// <summary>
        /// The values are read once here, so later changes on the kept Peripheral do not reach
        /// these properties. SiteName, WorkStationName, ClientManagerPort and the printer and scale
        /// names are not set by this constructor.
        /// </summary>
        public Scale(string sSiteName, string sWorkstation)
        {
            // Inside this class, this.Scale names the protected Peripheral field inherited from
            // WorkStation, not the class itself.
            this.Scale = new Peripheral(sSiteName, sWorkstation, "Scale");
            Port = this.Scale.Port;
            BitRate = this.Scale.BitRate;
            DataBits = this.Scale.DataBits;
            StopBits = this.Scale.StopBits;
            FlowControl = this.Scale.FlowControl;
            Parity = this.Scale.Parity;
            PeripheralProfileName = this.Scale.PeripheralProfileName;
            PeripheralName = this.Scale.PeripheralName;
            PeripheralAdded = this.Scale.PeripheralAdded;

            ConnectMode = this.Scale.ConnectMode;
            CmdPrefix = this.Scale.CmdPrefix;
            Cmd = this.Scale.Cmd;
            CmdSuffix = this.Scale.CmdSuffix;
            VendorID = this.Scale.VendorID;
            ProductID = this.Scale.ProductID;
        }
    }

    public class WorkStation
    {
        public bool PeripheralAdded { get; set; }

        public string PeripheralProfileName { get; set; }
        public string PeripheralName { get; set; }
        public string LabelPrinterName { get; set; }
        public string ReportPrinterName { get; set; }
        public string ScaleName { get; set; }
        public string Port { get; set; }
        public int BitRate { get; set; }
        public int DataBits { get; set; }
        public string Parity { get; set; }
        public decimal StopBits { get; set; }
        public string FlowControl { get; set; }
        public string ConnectMode { get; set; }
        public string CmdPrefix { get; set; }
        public string Cmd { get; set; }
        public string CmdSuffix { get; set; }
        public string VendorID { get; set; }
        public string ProductID { get; set; }

        public string SiteName { get; set; }
        public string WorkStationName { get; set; }
        public string ClientManagerPort { get; set; }

        /// <summary>
        /// Of these four, only Scale is assigned in the code here, by the Scale subclass; the
        /// others stay null.
        /// </summary>
        protected Peripheral LabelPrinter;
        protected Peripheral ReportPrinter;
        protected Peripheral Scale;
        protected Peripheral Dimensioner;
    }
}
