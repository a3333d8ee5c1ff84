/*
 * Wraps a close plugin and forwards its three close hooks. Any plugin error is rethrown as a
 * TransactionException that names the close plugin source and the hook. After_Carrier_Close also
 * runs BranetorPOD processing for the close whether or not the plugin call succeeded. IsEmpty lets
 * callers tell whether the wrapped plugin is the EmptyClosePlugin.
 */
using WeltaZo.Web.Features.BranetorPOD;
using WeltaZo.Web.Support;
using Plugin = WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    public class ClosePluginController : Plugin.IClosePlugin
    {
        private Plugin.IClosePlugin actualPlugin;
        public ClosePluginController(Plugin.IClosePlugin actualPlugin)
        {
            this.actualPlugin = actualPlugin;
        }

        public bool IsEmpty
        { get { return this.actualPlugin is EmptyClosePlugin; } }

        public void After_Carrier_Close(string siteName, string carrierAbbreviation, string accountNumber, string closeNumber, System.DateTime closeDate)
        {
            // Holds the plugin's error so that POD processing still runs; it is rethrown only
            // after that step succeeds.
            System.Exception inner = null;
            try
            {
                this.actualPlugin.After_Carrier_Close(siteName, carrierAbbreviation, accountNumber, closeNumber, closeDate);
            }
            catch(System.Exception ex)
            {
                inner = ex;
            }

            //DS-8316 - Process PODs for the close even when the close plugin failed.
            try
            {
                // closeNumber must be numeric; int.Parse throws otherwise, and that error is
                // reported as an BranetorPOD failure.
                var processor = new BranetorPODProcessor(siteName, carrierAbbreviation, accountNumber, int.Parse(closeNumber));
                // If this step throws, its TransactionException is thrown in place of the stored
                // plugin error, so only the POD failure is reported.
                processor.ProcessPOD();
            }
            catch (System.Exception ex) {
                throw new TransactionException(TransactionExceptionSourceType.ClosePlugin, "BranetorPOD", ex);
            }
             
            // Reached only when POD processing completed; the plugin error is then reported,
            // tagged After_Carrier_Close.
            if (inner != null)
            {
                throw new TransactionException(TransactionExceptionSourceType.ClosePlugin, "After_Carrier_Close", inner);
            }
        }

        public void After_Manifest_Print(string siteName, string carrierAbbreviation, string accountNumber)
        {
            try
            {
                this.actualPlugin.After_Manifest_Print(siteName, carrierAbbreviation, accountNumber);
            }
            catch (System.Exception ex)
            {
                throw new TransactionException(TransactionExceptionSourceType.ClosePlugin, "After_Manifest_Print", ex);
            }
        }

        /// <summary>
        /// A plain forwarder like the others; no POD step runs before a close.
        /// </summary>
        public void Before_Carrier_Close(string siteName, string carrierAbbreviation, string accountNumber, System.DateTime closeDate)
        {
            try
            {
                this.actualPlugin.Before_Carrier_Close(siteName, carrierAbbreviation, accountNumber, closeDate);
            }
            catch (System.Exception ex)
            {
                throw new TransactionException(TransactionExceptionSourceType.ClosePlugin, "Before_Carrier_Close", ex);
            }
        }
    }
}
