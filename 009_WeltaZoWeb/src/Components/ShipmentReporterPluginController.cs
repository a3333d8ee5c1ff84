/*
 * Wraps another IShipmentRecorderPlugin and forwards each hold, pre-ship, release, ship and void
 * call to it unchanged. Every exception the wrapped plugin raises is caught and rethrown as a
 * ShipmentTransactionException. That exception carries the site name, order number, shipment
 * number, current package as text, the ShipmentRecorderPlugin source type and the method name,
 * with the original kept as the inner exception. No exception type is let through, so callers
 * receive a ShipmentTransactionException for every failure of the wrapped plugin.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Support;
using System;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// The class implements the same interface that it wraps, so it can stand wherever the plugin
    /// itself is expected.
    /// </summary>
    public class ShipmentReporterPluginController : IShipmentRecorderPlugin
    {
        /// <summary>
        /// This is the wrapped recorder, set once in the constructor, and it receives every
        /// forwarded call.
        /// </summary>
        private IShipmentRecorderPlugin actualPlugin;

        public ShipmentReporterPluginController(IShipmentRecorderPlugin actualPlugin)
        {
            this.actualPlugin = actualPlugin;
        }

        /// <summary>
        /// The dataset's key fields are read only when the call fails, to build the wrapped
        /// exception.
        /// </summary>
        public void HoldShipment(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.HoldShipment(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentRecorderPlugin, "HoldShipment", ex);
            }
        }

        public void PreShip(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.PreShip(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentRecorderPlugin, "PreShip", ex);
            }
        }

        public void ReleaseShipment(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.ReleaseShipment(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentRecorderPlugin, "ReleaseShipment", ex);
            }
        }

        /// <summary>
        /// The method-name string passed to the exception must match the method it sits in, because
        /// it names the failing call in the wrapped exception.
        /// </summary>
        public void ShipPackage(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.ShipPackage(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentRecorderPlugin, "ShipPackage", ex);
            }
        }

        public void ShipShipment(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.ShipShipment(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentRecorderPlugin, "ShipShipment", ex);
            }
        }

        public void VoidPackage(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.VoidPackage(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentRecorderPlugin, "VoidPackage", ex);
            }
        }

        /// <summary>
        /// As in the other methods, the original exception is kept as the inner exception, so its
        /// type and stack trace are still available to whoever catches the wrapper.
        /// </summary>
        public void VoidShipment(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.VoidShipment(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentRecorderPlugin, "VoidShipment", ex);
            }
        }
    }
}
