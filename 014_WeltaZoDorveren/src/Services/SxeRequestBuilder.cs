/*
 * Formats the text commands sent to an SX.e host. Each method returns three double-quoted parts:
 * the protocol tag, the command name, and an XML payload built from user settings, order
 * identifiers and amounts. Company number and operator always open the payload head. Values go in
 * as-is, so callers must supply text without double quotes or markup characters that would break
 * the payload. All methods are virtual so a subclass can change one command.
 */
namespace WeltaZo.Dorveren.Services
{
    internal class SxeRequestBuilder : IRequestBuilder
    {
        #region IRequestBuilder Members

        /// <summary>
        /// The only request that carries the password. Custom comes from the user's stored markup
        /// rather than from a parameter.
        /// </summary>
        public virtual string GetLoginRequest(IDorverenUser user)
        {
            return string.Format(@"""SX.e-CS v2.0"" ""login"" ""<xml version=1.0><request-login><head><cono>{0}</cono><oper>{1}</oper><pw>{2}</pw><custom>{3}</custom></head></request-login>""",
                    user.Cono, user.SxeUserName, user.SxePassword, user.Custom);

        }

        /// <summary>
        /// Fixed values: void_multi is no and transty is V. Here orderty comes before orderno,
        /// unlike in the ship requests.
        /// </summary>
        public virtual string GetVoidRequest(IDorverenUser user, IOrderIdentifier identifier, string trackingNumber, string custom)
        {
            return string.Format(@"""SX.e-CS v2.0"" ""unship-pkg"" ""<xml version=1.0><request-unship-pkg><head><cono>{0}</cono><oper>{1}</oper><orderty>{2}</orderty><orderno>{3}</orderno><ordersuf>{4}</ordersuf><trackerno>{5}</trackerno><void_multi>no</void_multi><transty>V</transty><custom>{6}</custom></head></request-unship-pkg>""",
                user.Cono, user.SxeUserName, identifier.OrderType.ToString(), identifier.OrderNumber, identifier.OrderSuffix, trackingNumber, custom);
        }

        /// <summary>
        /// The decimal values use ToString with the current culture, so under a comma-decimal
        /// culture 12.5 becomes 12,5 in the payload. The host must accept whichever form the
        /// machine produces.
        /// </summary>
        public virtual string GetShipPackageRequest(IDorverenUser user, IOrderIdentifier identifier, decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount, bool chargeCod, decimal codAmount, decimal codChargeAmount, string trackingNumber, string shipVia, int packageNumber, bool hasBillingOptions, string custom)
        {
            // Argument order must follow the numbered slots: {9} is the user's ChgCodFlag and {15}
            // the user's Printer, and hasBillingOptions becomes yes or no.
            return string.Format(@"""SX.e-CS v2.0"" ""ship-pkg"" ""<xml version=1.0><request-ship-pkg><head><cono>{0}</cono><oper>{1}</oper><orderno>{2}</orderno><ordersuf>{3}</ordersuf><orderty>{4}</orderty><actweight>{5}</actweight><freight>{6}</freight><base_freight>{7}</base_freight><addonamt>{8}</addonamt><chgcodfl>{9}</chgcodfl><codamt>{10}</codamt><codchg>{11}</codchg><trackerno>{12}</trackerno><shipvia>{13}</shipvia><pkgno>{14}</pkgno><statusty>P</statusty><transty>S</transty><printernm>{15}</printernm><billotherfl>{16}</billotherfl><custom>{17}</custom></head></request-ship-pkg>""",
                user.Cono, user.SxeUserName, identifier.OrderNumber, identifier.OrderSuffix, identifier.OrderType.ToString(), actualWeight.ToString(),
                freightAmount.ToString(), baseFreightAmount.ToString(), addOnAmount.ToString(), user.ChgCodFlag, codAmount.ToString(), codChargeAmount.ToString(),
                trackingNumber, shipVia, packageNumber.ToString(), user.Printer, hasBillingOptions ? "yes" : "no", custom);
        }

        /// <summary>
        /// Same fields and argument order as the ship-package request. Only the command name, the
        /// root element and statusty differ: A here, P there.
        /// </summary>
        public virtual string GetShipOrderRequest(IDorverenUser user, IOrderIdentifier identifier, decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount, bool chargeCod, decimal codAmount, decimal codChargeAmount, string trackingNumber, string shipVia, int packageNumber, bool hasBillingOptions, string custom)
        {
            return string.Format(@"""SX.e-CS v2.0"" ""ship-ord"" ""<xml version=1.0><request-ship-ord><head><cono>{0}</cono><oper>{1}</oper><orderno>{2}</orderno><ordersuf>{3}</ordersuf><orderty>{4}</orderty><actweight>{5}</actweight><freight>{6}</freight><base_freight>{7}</base_freight><addonamt>{8}</addonamt><chgcodfl>{9}</chgcodfl><codamt>{10}</codamt><codchg>{11}</codchg><trackerno>{12}</trackerno><shipvia>{13}</shipvia><pkgno>{14}</pkgno><statusty>A</statusty><transty>S</transty><printernm>{15}</printernm><billotherfl>{16}</billotherfl><custom>{17}</custom></head></request-ship-ord>""",
                        user.Cono, user.SxeUserName, identifier.OrderNumber, identifier.OrderSuffix, identifier.OrderType.ToString(), actualWeight.ToString(),
                        freightAmount.ToString(), baseFreightAmount.ToString(), addOnAmount.ToString(), user.ChgCodFlag, codAmount.ToString(), codChargeAmount.ToString(),
                        trackingNumber, shipVia, packageNumber.ToString(), user.Printer, hasBillingOptions ? "yes" : "no", custom);

        }

        /// <summary>
        /// billotherfl becomes yes or no. Freight and COD charge go through culture-dependent
        /// ToString like the ship requests.
        /// </summary>
        public virtual string GetTotalizeRequest(IDorverenUser user, IOrderIdentifier identifier, bool billotherfl, string shipVia, decimal freightAmount, decimal codChargeAmount, string custom)
        {
            return string.Format(@"""SX.e-CS v2.0"" ""totalize"" ""<xml version=1.0><request-totalize><head><cono>{0}</cono><oper>{1}</oper><orderno>{2}</orderno><ordersuf>{3}</ordersuf><orderty>{4}</orderty><freight>{5}</freight><chgcodfl>{6}</chgcodfl><codchg>{7}</codchg><billotherfl>{8}</billotherfl><shipvia>{9}</shipvia><custom>{10}</custom></head></request-totalize>""",
                user.Cono, user.SxeUserName, identifier.OrderNumber, identifier.OrderSuffix, identifier.OrderType.ToString(), freightAmount.ToString(), user.ChgCodFlag, codChargeAmount.ToString(), billotherfl ? "yes" : "no", shipVia, custom);
        }

        /// <summary>
        /// Sends only company, operator, order number and suffix, with no order type. The transfer
        /// and shipping lookups below use the same shape under their own command names.
        /// </summary>
        public virtual string GetGetOrderRequest(IDorverenUser user, IOrderIdentifier identifier, string custom)
        {
            return string.Format(@"""SX.e-CS v2.0"" ""get-order"" ""<xml version=1.0><request-get-order><head><cono>{0}</cono><oper>{1}</oper><orderno>{2}</orderno><ordersuf>{3}</ordersuf><custom>{4}</custom></head></request-get-order>""",
                user.Cono, user.SxeUserName, identifier.OrderNumber, identifier.OrderSuffix, custom);
        }

        /// <summary>
        /// Same payload as get-order, under the get-transfer command.
        /// </summary>
        public virtual string GetGetTransferRequest(IDorverenUser user, IOrderIdentifier identifier, string custom)
        {
            return string.Format(@"""SX.e-CS v2.0"" ""get-transfer"" ""<xml version=1.0><request-get-transfer><head><cono>{0}</cono><oper>{1}</oper><orderno>{2}</orderno><ordersuf>{3}</ordersuf><custom>{4}</custom></head></request-get-transfer>""",
                user.Cono, user.SxeUserName, identifier.OrderNumber, identifier.OrderSuffix, custom);
        }

        /// <summary>
        /// Same payload as get-order, under the get-shipping command.
        /// </summary>
        public virtual string GetGetShippingRequest(IDorverenUser user, IOrderIdentifier identifier, string custom)
        {
            return string.Format(@"""SX.e-CS v2.0"" ""get-shipping"" ""<xml version=1.0><request-get-shipping><head><cono>{0}</cono><oper>{1}</oper><orderno>{2}</orderno><ordersuf>{3}</ordersuf><custom>{4}</custom></head></request-get-shipping>""",
                user.Cono, user.SxeUserName, identifier.OrderNumber, identifier.OrderSuffix, custom);
        }

        #endregion
    }
}
