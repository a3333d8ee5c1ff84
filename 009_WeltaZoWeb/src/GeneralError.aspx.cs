/*
 * Records an unexpected exception under a random nine-character event ID and a local timestamp in
 * round-trip ("o") format. It logs both through SimpleLogging with the original exception as the
 * inner exception and returns them; the page does nothing on load.
 */
using System;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core.Engine;

namespace WeltaZo.Web
{
  public class GeneralError : System.Web.UI.Page
  {
    private const String UNKNOWN_EVENT = "1030031";

    protected void Page_Load(Object sender, EventArgs e)
    {
    }

    public static UnexpectedEvent RecordUnexpectedEvent()
    {
      // The overload without arguments records AppHelper.LastError.
      return RecordUnexpectedEvent(AppHelper.LastError);
    }

    public static UnexpectedEvent RecordUnexpectedEvent(Exception ex)
    {
      // Any failure while creating the ID or logging is swallowed, and the fixed UNKNOWN_EVENT id
      // is returned with a fresh timestamp, so callers always get a non-null event.
      try
      {
        var errorInfo = new UnexpectedEvent {EventID = SecureRandom.GetNextAlphaDigitSeries(9), OccurredAt = DateTime.Now.ToString("o")};
        new SimpleLogging().Log(new Exception("Event ID " + errorInfo.EventID + " occurred at " + errorInfo.OccurredAt, ex));
        return errorInfo;
      }
      catch
      {
        // Produce a generic id that should work even if the database has immediate issues (did write or not, we cannot know)
        return new UnexpectedEvent {EventID = UNKNOWN_EVENT, OccurredAt = DateTime.Now.ToString("o")};
      }
    }

    public class UnexpectedEvent
    {
      public String EventID { get; set; }
      public String OccurredAt { get; set; }
    }
  }
}
