/*
 * Wraps another IShipmentHistoryPlugin and forwards each hold, label-print, release and void call
 * to it. Any failure is rethrown as a ShipmentTransactionException that records the site, order,
 * shipment, current package, the ShipmentHistoryPlugin source type and the method name, with the
 * original kept as the inner exception. The exceptions HostHoldException, HostReleaseException and
 * HostVoidException, when raised by the matching calls, pass through unchanged instead.
 */
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Support;
using System;

namespace WeltaZo.Web.Components
{
    public class ShipmentHistoryPluginController : IShipmentHistoryPlugin
    {
        /// <summary>
        /// This is the wrapped plugin. It is set once in the constructor, and every call is
        /// forwarded to it.
        /// </summary>
        private IShipmentHistoryPlugin actualPlugin;

        public ShipmentHistoryPluginController(IShipmentHistoryPlugin actualPlugin)
        {
            this.actualPlugin = actualPlugin;
        }

        public void On_HoldShipment(dsBaseClass dsBase)
        {
            // The HostHoldException catch must stay above the general one so that a host hold
            // error reaches the caller with its own type. "throw;" keeps that error's stack trace.
            try
            {
                this.actualPlugin.On_HoldShipment(dsBase);
            }
            catch(HostHoldException)
            {
                throw;
            }
            catch(Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentHistoryPlugin, "On_HoldShipment", ex);
            }
        }

        /// <summary>
        /// This is the only method here with no pass-through exception type, so every failure is
        /// wrapped.
        /// </summary>
        public void On_LabelPrint(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.On_LabelPrint(dsBase);
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentHistoryPlugin, "On_LabelPrint", ex);
            }
        }

        /// <summary>
        /// Only HostReleaseException passes through unchanged. A hold or void exception raised
        /// during release is wrapped like any other error.
        /// </summary>
        public void On_ReleaseShipment(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.On_ReleaseShipment(dsBase);
            }
            catch(HostReleaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentHistoryPlugin, "On_ReleaseShipment", ex);
            }
        }

        /// <summary>
        /// HostVoidException passes through here and in On_VoidShipment. Everything else is
        /// wrapped, with the package number stored as text.
        /// </summary>
        public void On_VoidPackage(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.On_VoidPackage(dsBase);
            }
            catch(HostVoidException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentHistoryPlugin, "On_VoidPackage", ex);
            }
        }

        public void On_VoidShipment(dsBaseClass dsBase)
        {
            try
            {
                this.actualPlugin.On_VoidShipment(dsBase);
            }
            catch(HostVoidException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ShipmentTransactionException(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), TransactionExceptionSourceType.ShipmentHistoryPlugin, "On_VoidShipment", ex);
            }
        }
    }
}
