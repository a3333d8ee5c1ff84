/*
 * Front for carrier close operations. Each working method passes its arguments unchanged to one
 * dsApp_Services instance created with the object and returns its result. Closing all carriers at
 * once is not offered and throws NotImplementedException.
 */
using System;
using WeltaZo.Web.Core.Engine;

namespace WeltaZo.Web.Core
{
    public class Closing
    {
        private dsApp_Services app = new dsApp_Services();

        public Closing() { }

        public string CloseCarrierByAccountNumber(string siteName, string siteCarrier, string accountNumber)
        {
            return app.CloseCarrierByAccountNumber(siteName, siteCarrier, accountNumber);
        }

        public void CloseCarrierAll(string siteName)
        {
            throw new NotImplementedException("Close All Carriers Not Currently Available");
        }

        public int CloseCarrierBySiteCarrier(string siteName, string siteCarrier)
        {
            return app.CloseCarrierBySiteCarrier(siteName, siteCarrier);
        }

		// creates and uploads xml file
		public int TransmitFile(string siteName, string siteCarrier, string accountNumber, string closeNumber, 
			Boolean creatFile, Boolean upLoadFile, Boolean overWriteExistingFile) {
			        
			// The three flags pass through as given, so the engine alone decides whether to
			// create, upload or overwrite the file.
			return app.TransmitFile(siteName, siteCarrier, accountNumber, closeNumber, creatFile, upLoadFile, overWriteExistingFile);
        }
    }
}
