/*
 * Renders the management feature catalogue as HTML cards into FeaturesHTML on every load,
 * including postbacks. Feature groups from FeatureFetcher are sorted by key, each group becomes
 * one three-card-list container, and each feature becomes an anchor card with an HTML-encoded
 * title and description. The card footer shows either "pdf" or the time since the feature was
 * updated.
 */
using System;
using System.Linq;
using System.Web.Security.AntiXss;
using WeltaZo.ManagementConsole.Components;

namespace WeltaZo.ManagementConsole.Views
{
  public class LandingPage : System.Web.UI.Page
  {
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl FeaturesHTML;

    protected void Page_Load(object sender, EventArgs e)
    {
      InitializeFeatureList();
    }

    public LandingPage() { }

    void InitializeFeatureList()
    {
      // Copied into a List so that it can be sorted in place by group key with the comparison
      // below.
      var featureList = FeatureFetcher.GetManagementFeaturesSorted().ToList();
      featureList.Sort((x, y) => x.Key.CompareTo(y.Key)); //order by the feature rank supplied on the server

      foreach (var featureGrouping in featureList)
      {
        FeaturesHTML.InnerHtml += @"<div class=""three-card-list"">"; //container start

        //make a card for each feature
        foreach (var feature in featureGrouping.Value)
        {
          // Computed for every feature, though PDF cards show "pdf" in the footer instead of this
          // value.
          var timeSinceUpdated = TimeHelpers.GetTimeSince(DateTime.Now, feature.Updated);

          //pdf links have to open in new windows, otherwise they will download instead. Adding this will take care of all pdf links:
          if (feature.Link.EndsWith(".pdf"))
          {
            // EndsWith is case-sensitive here, so a link ending in ".PDF" takes the other branch.
            // ResolveUrl turns app-relative "~/" links into paths under the site.
            FeaturesHTML.InnerHtml += string.Format(
                  @"<a class=""three-card-list__card"" href=""{0}"" target=""_blank""><div class=""three-card-list__card-title"">{1}</div><div class=""three-card-list__card-body"">{2}</div><div class=""three-card-list__card-footer-right"">{3}</div></a>",
                      this.ResolveUrl(feature.Link), AntiXssEncoder.HtmlEncode(feature.Title, false), AntiXssEncoder.HtmlEncode(feature.Description, false), "pdf");
          }
          else
          {
            FeaturesHTML.InnerHtml += string.Format(
                @"<a class=""three-card-list__card"" href=""{0}""><div class=""three-card-list__card-title"">{1}</div><div class=""three-card-list__card-body"">{2}</div><div class=""three-card-list__card-footer-right"">{3}</div></a>",
                    this.ResolveUrl(feature.Link), AntiXssEncoder.HtmlEncode(feature.Title, false), AntiXssEncoder.HtmlEncode(feature.Description, false), AntiXssEncoder.HtmlEncode(timeSinceUpdated, false));
          }
        }

        FeaturesHTML.InnerHtml += @"</div>"; //container end
      }
    }
  }
}
