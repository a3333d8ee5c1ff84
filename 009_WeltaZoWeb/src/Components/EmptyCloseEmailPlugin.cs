/*
 * Supplies a close-and-email plugin in which every hook, with or without arguments, does nothing
 * and returns 0, so calling the before, on and after carrier-close and email hooks has no effect.
 */
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
  public class EmptyCloseEmailPlugin : EmptyPlugin, ICloseEmailPlugin
  {
    public EmptyCloseEmailPlugin()
    {
    }

    /// <summary>
    /// Takes the close number on top of the arguments of Before_Carrier_Close; all values are
    /// ignored and 0 is returned.
    /// </summary>
    public int After_Carrier_Close(string SiteName, string CarrierAbbreviation, string AccountNumber, string CloseDate, string CloseNumber)
    {
      return 0;
    }

    public int After_Carrier_Close()
    {
      return 0;
    }

    /// <summary>
    /// The eight email arguments are ignored; the result is the same 0 as the parameterless
    /// overload gives.
    /// </summary>
    public int After_Email(string param1, string param2, string param3, string param4, string param5, string param6, string param7, string param8)
    {
      return 0;
    }

    public int After_Email()
    {
      return 0;
    }

    public int Before_Carrier_Close(string SiteName, string CarrierAbbreviation, string AccountNumber, string CloseDate)
    {
      return 0;
    }

    public int Before_Carrier_Close()
    {
      return 0;
    }

    public int Before_Email(string param1, string param2, string param3, string param4, string param5, string param6, string param7, string param8)
    {
      return 0;
    }

    public int Before_Email()
    {
      return 0;
    }

    public int On_Email(string param1, string param2, string param3, string param4, string param5, string param6, string param7, string param8)
    {
      return 0;
    }

    public int On_Email()
    {
      return 0;
    }
  }
}
