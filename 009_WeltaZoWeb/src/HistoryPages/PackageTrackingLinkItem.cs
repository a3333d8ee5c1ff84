/*
 * Holds one package's tracking entry: carrier, service code, tracking number, display name and the
 * tracking link as a Uri.
 */
using System;

namespace WeltaZo.Web.HistoryPages
{
   public class PackageTrackingLinkItem
   {
	  #region Constructors

	  public PackageTrackingLinkItem()
	  {
	  }

	  #endregion

	  #region Properties

	  public string CarrierAbbreviaiton { get; set; }

	  public string ServiceCode { get; set; }

	  public string TrackingNumber { get; set; }

	  public string DisplayName { get; set; }

	  public Uri TrackingLink { get; set; }

	  #endregion
   }
}
