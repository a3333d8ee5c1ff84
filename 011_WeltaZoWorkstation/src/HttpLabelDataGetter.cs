using System;
using System.Net;

namespace WeltaZo.Workstation {

	/// <summary>
	/// Fetches a label's printer data from the site's GetLabelData service. The values come from
	/// the page already URL-encoded and go into the query as they are.
	/// </summary>
	internal static class HttpLabelDataGetter {

		public static byte[] GetLabelData(string url, string workstation, string peripheral, string site, string order, string shipment, string packageNumber, string prefix, string postfix) {

			string query = string.Format("WorkstationName={0}&PeripheralName={1}&SiteName={2}&OrderNumber={3}&ShipmentNumber={4}&PackageNumber={5}&Prefix={6}&Postfix={7}",
				workstation, peripheral, site, order, shipment, packageNumber, prefix, postfix);

			using (WebClient client = new WebClient()) {
				return client.DownloadData(url + (url.Contains("?") ? "&" : "?") + query);
			}
		}
	}
}
