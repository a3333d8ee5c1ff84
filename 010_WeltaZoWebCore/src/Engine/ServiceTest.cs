/*
 * Provides two static checks against the integration services. DoTest reports whether the
 * management service answers a GetCompany call, and treats the express or local setup as passing
 * without making a call. GetCurrentProductCode scans general messages for one carrying a product
 * code.
 */
using System;
using System.Linq; 
using WeltaZo.Integration.DataObjects.Management; 

namespace WeltaZo.Web.Core.Engine
{
    public sealed class ServiceTest
    {
        private ServiceTest()
        {
        }

        static ServiceTest()
        {
        }

        /// <summary>
        /// Test the WeltaZo Integration service by pinging the GetCompany 
        /// service provided by the Management service.
        /// </summary>
        /// <returns></returns>
        public static bool DoTest()
        {
            if (ServiceLoader.IsExpress) return true;

            // The using block disposes the service wrapper even when GetCompany throws. An
            // exception from the call propagates rather than returning false.
            using (IManagementService service = ServiceLoader.GetManagementService())
            {
                GetCompanyResponse rsp = service.GetCompany();
                if (rsp == null || rsp.ManagementResponse == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Get product code from messages
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentProductCode()
        {
            var mp = new ManagedObjectHelper();
            var listOfMessages = mp.GetMessages("GEN", "DS-SYS", "DS6973777", "DS-SYS");
            string code = string.Empty;
            if (listOfMessages != null)
            {
                foreach (var prop in listOfMessages)
                {
                    var genMessageProp = prop.Item as GenMessageProperties;
                    if (genMessageProp != null)
                    {
                        if (!string.IsNullOrWhiteSpace(genMessageProp.Message))
                        {
                            // Returns the text after the CD prefix from the first matching
                            // message, so CD123 gives 123. The prefix check is case-sensitive, and
                            // with no match the result is an empty string.
                            if (genMessageProp.Message.StartsWith("CD"))
                            {
                                return genMessageProp.Message.Substring(2);
                            }
                        }
                    }
                }
            }
            return code;
        }
    }
}
