using System;

namespace WeltaZo.Dorveren.Services
{
    /// <summary>
    /// This class builds TWL requests for the TWL Web Service
    /// </summary>
    public class TwlRequestBuilder : IRequestBuilder
    {
        /// <summary>
        /// Sent as the first quoted token of every command this builder produces.
        /// </summary>
        private static readonly string TWL_VERSION = "TWL-CS v2.0";
        
        /// <summary>
        /// This method makesa a pipe delimited string with a pipe terminator
        /// </summary>
        /// <param name="items">The array of items the string is composed of</param>
        /// <returns>The pipe terminated pipe delimited string</returns>
        private string MakePipeDelimitedAndPipeTerminated(string[] items)
        {
            // The terminator follows the last item as well. For example, {"a","b"} gives "a|b|",
            // and an empty array gives "|". Values are not escaped, so a '|' inside any item
            // shifts every later field position.
            return string.Join("|", items) + "|";
        }
 
        /// <summary>
        /// This method builds a TWL command from the command and the 
        /// pipe delimited request parameter
        /// </summary>
        /// <param name="command">The command to process eg GC, GS, ...</param>
        /// <param name="pipeString">The pipe delimited string for the command</param>
        /// <returns>The TWL command string</returns>
        private string BuildTwlString(string command, string pipeString)
        {
            // Each part is wrapped in double quotes. For example, the command GS with
            // "1|GS|88|010|no|" gives the version token, then "GS", then "1|GS|88|010|no|", each
            // quoted and separated by spaces.
            return string.Format("\"{0}\" \"{1}\" \"{2}\"", 
                TWL_VERSION, command, pipeString);
        }
 
        /// <summary>
        /// This method returns a login request from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <returns>The login request string</returns>
        public string GetLoginRequest(IDorverenUser user)
        {
            /* TWL
             * 1|LI|cono|userNme|password|custom|
             */
            var properties = new[] { user.Cono, user.SxeUserName, user.SxePassword, user.Custom };
            // The record number and command code are literal here, unlike the void and ship
            // commands, which pass them as array items.
            var format = @"1|LI|{0}|{1}|{2}|{3}|";
            var pipeString = string.Format(format, properties);
            // The command code appears twice: once inside the pipe string and once as the second
            // quoted token.
            return BuildTwlString("LI", pipeString);
        }

        /// <summary>
        /// This method returns a void request from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <returns>The void request string</returns>
        public string GetVoidRequest(IDorverenUser user, IOrderIdentifier identifier,
            string trackingNumber, string custom)
        {
            /* TWL
             * 1|UC|cono|whse|yes|user|track#|custom|packageid|
             */
            var properties = new[] { "1", "UC", user.Cono, user.Warehouse, "yes", 
                user.SxeUserName, trackingNumber, custom, identifier.PackageIdentifier };
            // There are nine placeholders for the nine items. The fifth field is always "yes".
            var message = @"{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}|";
            var pipeString = string.Format(message, properties);
            return BuildTwlString("UC", pipeString);
        }
        
        /// <summary>
        /// This method returns a ship package request from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <returns>The ship request string</returns>
        public string GetShipPackageRequest(IDorverenUser user, IOrderIdentifier identifier, decimal actualWeight,
            decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount, 
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber, 
            bool hasBillingOptions, string custom )
        {
            /* TWL */
            if (hasBillingOptions) freightAmount = 0;

            // Freight has already been zeroed when billing options apply, so both branches receive
            // the adjusted amount. An order type of 's' or 'S' selects the shorter SS command, and
            // every other type selects SC.
            if (char.ToUpper(identifier.OrderType) == 'S')
            {
                // In the PMES methods, baseFreightAmount, packageNumber and hasBillingOptions are
                // passed through but never placed in the string.
                return GetShipPackageRequestPMES(user, identifier, actualWeight, 
                    freightAmount, baseFreightAmount, addOnAmount, 
                    chargeCod, codAmount, codChargeAmount, 
                    trackingNumber, shipVia, packageNumber, 
                    hasBillingOptions, custom);
            }
            return GetShipPackageRequestNonPMES(user, identifier, actualWeight, 
                freightAmount, baseFreightAmount, addOnAmount, 
                chargeCod, codAmount, codChargeAmount, 
                trackingNumber, shipVia, packageNumber, 
                hasBillingOptions, custom);
        }

        /// <summary>
        /// This method returns a ship order command from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with user settings</param>
        /// <returns>The ship order request string</returns>
        public string GetShipOrderRequest(IDorverenUser user, IOrderIdentifier identifier,
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, string trackingNumber, string shipVia,
            int packageNumber, bool hasBillingOptions, string custom)
        {
            /* TWL */
            if (hasBillingOptions) freightAmount = 0;

            // This uses the same dispatch as GetShipPackageRequest. The package and order variants
            // differ only in the later yes/no field.
            if (char.ToUpper(identifier.OrderType) == 'S')
            {
                return GetShipOrderRequestPMES(user, identifier, actualWeight, 
                    freightAmount, baseFreightAmount, addOnAmount, 
                    chargeCod, codAmount, codChargeAmount, 
                    trackingNumber, shipVia, packageNumber, 
                    hasBillingOptions, custom);
            }
           return GetShipOrderRequestNonPMES(user, identifier, actualWeight, 
            freightAmount, baseFreightAmount, addOnAmount, 
            chargeCod, codAmount, codChargeAmount, 
            trackingNumber, shipVia, packageNumber, 
            hasBillingOptions, custom);
        }


        /// <summary>
        /// This method returns a ship package request from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <returns>The ship request string</returns>
        public string GetShipPackageRequestNonPMES(IDorverenUser user, IOrderIdentifier identifier, decimal actualWeight,
            decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount, 
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber, 
            bool hasBillingOptions, string custom )
        {
            /* TWL */
            var properties = new[] { "1", "SC", user.Cono, user.Warehouse, 
                user.SxeUserName, identifier.PackageIdentifier, 
                addOnAmount.ToString(), freightAmount.ToString(), codAmount.ToString(),
                trackingNumber, shipVia, user.Printer, "P", 
                "C", "no", actualWeight.ToString(), 
                identifier.FullOrderNumber, user.PrintFlag, user.UpdateOnRecord, 
                user.PrintTime, custom, codChargeAmount.ToString(), "0", chargeCod ? "yes" : "no" };

            // Field order is positional and must match what the service expects. The fifteenth
            // field is "no" for a package, and this is the only difference from
            // GetShipOrderRequestNonPMES. Decimal amounts are written with the current culture's
            // number format.
            var pipeString = MakePipeDelimitedAndPipeTerminated(properties);
            return BuildTwlString("SC", pipeString);
        }

        /// <summary>
        /// This method returns a ship order command from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with user settings</param>
        /// <returns>The ship order request string</returns>
        public string GetShipOrderRequestNonPMES(IDorverenUser user, IOrderIdentifier identifier,
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber,
            bool hasBillingOptions, string custom)
        {
            /* TWL */
            var properties = new[] { "1", "SC", user.Cono, user.Warehouse, user.SxeUserName, 
                identifier.PackageIdentifier, addOnAmount.ToString(), freightAmount.ToString(), 
                codAmount.ToString(), trackingNumber, shipVia, user.Printer, 
                "P", "C", "yes", actualWeight.ToString(), 
                identifier.FullOrderNumber, user.PrintFlag, user.UpdateOnRecord, 
                user.PrintTime, custom, codChargeAmount.ToString(), "0", chargeCod ? "yes" : "no" };
            // This list is identical to the package version except for the fifteenth field, which
            // is "yes" here to mark the whole order.
            var pipeString = MakePipeDelimitedAndPipeTerminated(properties);
            return BuildTwlString("SC", pipeString);
        }

        /// <summary>
        /// This method returns a ship package request from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <returns>The ship request string</returns>
        public string GetShipPackageRequestPMES(IDorverenUser user, IOrderIdentifier identifier, decimal actualWeight,
            decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount, 
            bool chargeCod, decimal codAmount, decimal codChargeAmount, 
            string trackingNumber, string shipVia, int packageNumber, 
            bool hasBillingOptions, string custom )
        {
            /* TWL */
            var properties = new[] { "1", "SS", user.Cono, user.Warehouse, 
                user.SxeUserName, identifier.PackageIdentifier, 
                addOnAmount.ToString(), freightAmount.ToString(), codAmount.ToString(),
                trackingNumber, shipVia, user.Printer, "P", "C", "no",
                actualWeight.ToString(), identifier.FullOrderNumber, custom };

            // SS carries 18 fields against SC's 24. Print settings, the COD charge and the COD
            // flag are omitted. The fifteenth field is "no" for a package.
            var pipeString = MakePipeDelimitedAndPipeTerminated(properties);
            return BuildTwlString("SS", pipeString);
        }

        /// <summary>
        /// This method returns a ship order command from the dorveren user details
        /// accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with user settings</param>
        /// <returns>The ship order request string</returns>
        public string GetShipOrderRequestPMES(IDorverenUser user, IOrderIdentifier identifier,
            decimal actualWeight, decimal freightAmount, decimal baseFreightAmount, decimal addOnAmount,
            bool chargeCod, decimal codAmount, decimal codChargeAmount, string trackingNumber, string shipVia,
            int packageNumber, bool hasBillingOptions, string custom)
        {
            /* TWL */
            var properties = new[] { "1", "SS", user.Cono, user.Warehouse, user.SxeUserName, 
                identifier.PackageIdentifier, addOnAmount.ToString(), freightAmount.ToString(), 
                codAmount.ToString(), trackingNumber, shipVia, user.Printer, "P", "C", "yes", 
                actualWeight.ToString(), identifier.FullOrderNumber, custom };
            // The fifteenth field is "yes" for an order. It is otherwise identical to
            // GetShipPackageRequestPMES.
            var pipeString = MakePipeDelimitedAndPipeTerminated(properties);
            return BuildTwlString("SS", pipeString);
        }

        /// <summary>
        /// This method returns a totalize request from the dorveren user 
        /// and the identifier for the order under analysis accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <param name="identifier">The order number for the order being considered</param>
        /// <returns>The totalize request string</returns>
        public string GetTotalizeRequest(IDorverenUser user, IOrderIdentifier identifier,
            bool billotherfl, string shipVia, decimal freightAmount, decimal codChargeAmount,
            string custom)
        {
            /* TWL */
            var properties = new[] { user.Cono, user.Warehouse, user.SxeUserName,
                identifier.OrderNumber, freightAmount.ToString(), custom, 
                codChargeAmount.ToString(), user.ChgCodFlag };
            // A literal 0 sits between the COD charge and ChgCodFlag, and shipVia and billotherfl
            // are not written. For example, cono 88, whse 10, user U, order 123, freight 5.00,
            // custom X, charge 1.50, and flag no give "1|GT|88|10|U|123|5.00|X|1.50|0|no|".
            var pipeString = string.Format(@"1|GT|{0}|{1}|{2}|{3}|{4}|{5}|{6}|0|{7}|", properties);
            return BuildTwlString("GT", pipeString);
        }
        
        /// <summary>
        /// This method returns a get order request from the dorveren user and order number for the 
        /// order being considered accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <param name="identifier">The order identifier for the order being considered</param>
        /// <param name="custom">A string to pass custom variables to a C/C++ program modification</param>
        /// <returns>The get order request string</returns>
        public string GetGetOrderRequest(IDorverenUser user, IOrderIdentifier identifier, string custom)
        {
            /* TWL 1|GC|88|10|012080892|YES|no|**|C12Z| */
            var properties = new[] { user.Cono, user.Warehouse, identifier.OrderNumber, 
                user.DeclFlag, user.PakFlag, custom, user.SxeUserName };
            // The literal C12Z always follows custom, and the user name comes last, matching the
            // sample in the comment above.
            var pipeString = string.Format(@"1|GC|{0}|{1}|{2}|{3}|{4}|{5}|C12Z|{6}|", properties);
            return BuildTwlString("GC", pipeString);

        }
      
        /// <summary>
        /// This method returns a get transfer request from the dorveren user and order number for the 
        /// order being considered accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <param name="identifier">The order identifier for the order being considered</param>
        /// <param name="custom">A string to pass custom variables to a C/C++ program modification</param>
        /// <returns>The get transfer request string</returns>
        public string GetGetTransferRequest(IDorverenUser user, IOrderIdentifier identifier, string custom)
        {
            // Callers that choose a builder through DorverenHelper.GetRequestBuilder get this
            // exception for TWL users.
            throw new NotImplementedException("GetTransfer not implemented for TWL");
        }
        
        /// <summary>
        /// This method returns a get shipping request from the dorveren user and order number for the 
        /// order being considered accessed by the plugin
        /// </summary>
        /// <param name="user">The dorveren user with  settings</param>
        /// <param name="identifier">The order identifier for the order being considered</param>
        /// <param name="custom">A string to pass custom variables to a C/C++ program modification</param>
        /// <returns>The get shipping request string</returns>
        public string GetGetShippingRequest(IDorverenUser user, IOrderIdentifier identifier, string custom)
        {
            /* TWL */
            var s = identifier.OrderNumber.StartsWith("S", StringComparison.CurrentCultureIgnoreCase) ?
                identifier.OrderNumber.Substring(1) :
                identifier.OrderNumber;
            /* 1|GS|88|010|no| */

            var pipeString = string.Format(@"1|GS|{0}|{1}|{2}|", user.Cono, s, custom);
            // A single leading 'S' is removed, ignoring case under the current culture, so order
            // "S1234" is sent as "1234". No warehouse is included, so the second field is the
            // order number and the third is custom.
            return BuildTwlString("GS", pipeString);
        }

    }
}
