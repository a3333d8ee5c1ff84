/*
 * Supplies a close plugin whose three hooks (before carrier close, after carrier close and after
 * manifest print) have empty bodies and so do nothing.
 */
using System;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
  public class EmptyClosePlugin : EmptyPlugin, IClosePlugin
  {
    public EmptyClosePlugin()
    {
    }

    public void After_Carrier_Close(string siteName, string carrierAbbreviation, string accountNumber, string closeNumber, DateTime closeDate)
    {
    }

    public void After_Manifest_Print(string siteName, string carrierAbbreviation, string accountNumber)
    {
    }

    public void Before_Carrier_Close(string siteName, string carrierAbbreviation, string accountNumber, DateTime closeDate)
    {
    }
  }
}
