/*
 * Renders a strip of recent-shipment cards into the Cards element in two ways. Refresh joins one
 * HTML string, picks one of five card layouts by templateNumber, and assigns the string to
 * Cards.InnerHtml. RefreshNew builds a tree of server controls under one div and does not read
 * templateNumber. In both, a card links to the shipment detail page when history links are on,
 * Recall and Returns links follow each card when recall is on, and empty placeholder divs pad the
 * strip to three slots.
 */
using WeltaZo.Web.Components;
using WeltaZo.Web.Components.ShipLink;
using WeltaZo.Web.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.CustomControls
{
    public class RecentShipmentsWidget : UserControl
    {
        /// <summary>
        /// The container both methods fill: Refresh sets its markup and RefreshNew clears and
        /// refills its child controls. If it is null, either call throws.
        /// </summary>
        protected HtmlGenericControl Cards;

        /// <summary>
        /// Left empty; in this class, content is only produced when the owner calls Refresh or
        /// RefreshNew.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the whole strip as one string and assigns it only at the end, so the container
        /// changes only if the loop finishes. A null list throws at the foreach. With a non-empty
        /// list, a null templateNumber throws at the first Equals. An empty list yields just three
        /// placeholders.
        /// </summary>
        internal void Refresh(List<RecentShipmentInfo> recentShipments, string templateNumber, bool recallEnabled, bool enableHistoryLink)
        {
            var htmlBuilder = new StringBuilder();

            htmlBuilder.Append("<div>");
            // Shipments are emitted in list order; exactly one branch below builds each card's
            // markup, which is appended once.
            foreach (var shipment in recentShipments)
            {
                var recentShipmentCardHtml = string.Empty;
                // Package position text: CurrentPackage 2 and TotalPackages 5 give "2 of 5".
                var cardContent = shipment.CurrentPackage + " of " + shipment.TotalPackages;
                // With history links off, the card gets a javascript no-op href. Otherwise the
                // detail page URL carries the order number, shipment number and package total,
                // each passed through HtmlAttributeEncode.
                var url = !enableHistoryLink ? "javascript:void(0);" : $"{ResolveUrl("~/HistoryPages/ShipmentDetailMain.aspx")}?OrderNumber={HttpUtility.HtmlAttributeEncode(shipment.OrderNumber)}&ShipmentNumber={HttpUtility.HtmlAttributeEncode(shipment.ShipmentNumber)}&TotalPackages={HttpUtility.HtmlAttributeEncode(shipment.TotalPackages.ToString())}";
                // Layouts are picked by exact, case-sensitive string match on "2" through "5"; any
                // other value falls to the final branch.
                if (templateNumber.Equals("2"))
                {
                    // Layout 2 has the order number header and shipment number subtitle, then
                    // carrier and service under a Service title. Its Total column shows only the
                    // published rate, in the current culture's currency format, and its footer
                    // shows the long billing description.
                    recentShipmentCardHtml = $"<a class='recent-card' href='{url}'>" +
                                                $" <div class='recent-card-header'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.OrderNumber, false)}</span>" +
                                                $" </div> <div class='recent-card-divider'></div> <div class='recent-card-subtitle'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.ShipmentNumber, false)}</span> </div>" +
                                                $" <div class='recent-card-body'> <div class='recent-card-body-left'>" +
                                                $" <div class='recent-card-body-title'> <span>Service</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.CarrierAbbreviation, false)}</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.ServiceCode, false)}</span> </div> </div>" +
                                                $"<div class='recent-card-body-right'> <div class='recent-card-body-title'> <span>Total</span> </div>" +
                                                $" <div> <span>Pub: {shipment.TotalPubRate.ToString("C")}</span> </div> </div> </div> <div class='recent-card-footer'>" +
                                                $"<div class='recent-card-footer-subtitle'> <span>{AntiXssEncoder.HtmlEncode(shipment.BillingTypeDescription, false)}</span> </div>" +
                                                $" <div class='recent-card-footer-left'>{cardContent}</div> <div class='recent-card-footer-right'>{TimeHelpers.GetFriendlyTimeSince(DateTime.Now, shipment.LastAccess)}</div>" +
                                                $" </div> </a>";
                }
                else if (templateNumber.Equals("3"))
                {
                    // Layout 3 matches layout 2 except that the Total column shows only the
                    // negotiated rate.
                    recentShipmentCardHtml = $"<a class='recent-card' href='{url}'>" +
                                                $" <div class='recent-card-header'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.OrderNumber, false)}</span>" +
                                                $" </div> <div class='recent-card-divider'></div> <div class='recent-card-subtitle'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.ShipmentNumber, false)}</span> </div>" +
                                                $" <div class='recent-card-body'> <div class='recent-card-body-left'>" +
                                                $" <div class='recent-card-body-title'> <span>Service</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.CarrierAbbreviation, false)}</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.ServiceCode, false)}</span> </div> </div>" +
                                                 $"<div class='recent-card-body-right'> <div class='recent-card-body-title'> <span>Total</span> </div>" +
                                                 $" <div> <span>Neg: {shipment.TotalNegRate.ToString("C")}</span> </div> </div> </div> <div class='recent-card-footer'> <div class='recent-card-footer-subtitle'>" +
                                                 $" <span>{AntiXssEncoder.HtmlEncode(shipment.BillingTypeDescription, false)}</span> </div>" +
                                                 $"<div class='recent-card-footer-left'>{cardContent}</div> <div class='recent-card-footer-right'>{TimeHelpers.GetFriendlyTimeSince(DateTime.Now, shipment.LastAccess)}</div>" +
                                                $" </div> </a>";
                }
                else if (templateNumber.Equals("4"))
                {
                    // Layout 4 shows both published and negotiated rates in the Total column;
                    // these are the same fields RefreshNew shows.
                    recentShipmentCardHtml = $"<a class='recent-card' href='{url}'>" +
                                                $" <div class='recent-card-header'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.OrderNumber, false)}</span>" +
                                                $" </div> <div class='recent-card-divider'></div> <div class='recent-card-subtitle'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.ShipmentNumber, false)}</span> </div>" +
                                                $" <div class='recent-card-body'> <div class='recent-card-body-left'>" +
                                                $" <div class='recent-card-body-title'> <span>Service</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.CarrierAbbreviation, false)}</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.ServiceCode, false)}</span> </div> </div>" +
                                                $"<div class='recent-card-body-right'> <div class='recent-card-body-title'> <span>Total</span> </div>" +
                                                $" <div> <span>Pub: {shipment.TotalPubRate.ToString("C")}</span> </div>" +
                                                $" <div> <span>Neg: {shipment.TotalNegRate.ToString("C")}</span> </div> </div> </div><div class='recent-card-footer'>" +
                                                $" <div class='recent-card-footer-subtitle'> <span>{AntiXssEncoder.HtmlEncode(shipment.BillingTypeDescription, false)}</span> </div>" +
                                                $" <div class='recent-card-footer-left'>{cardContent}</div> <div class='recent-card-footer-right'>{TimeHelpers.GetFriendlyTimeSince(DateTime.Now, shipment.LastAccess)}</div>" +
                                                $" </div> </a>";
                }
                else if (templateNumber.Equals("5"))
                {
                    // Layout 5 drops the Service and Total titles and both rates, puts carrier and
                    // service in a body-center block, and makes the subtitle inline-block. Its
                    // footer shows the short BillingTypeSimple text instead of the long
                    // description.
                    recentShipmentCardHtml = $"<a class='recent-card' href='{url}'>" +
                                                $" <div class='recent-card-header'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.OrderNumber, false)}</span>" +
                                                $" </div> <div class='recent-card-divider'></div> <div class='recent-card-subtitle' style='display:inline-block;'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.ShipmentNumber, false)}</span> </div>" +
                                                $" <div class='recent-card-body' >" +
                                                $" <div class='recent-card-body-center'> <div> <span>{AntiXssEncoder.HtmlEncode(shipment.CarrierAbbreviation, false)}</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.ServiceCode, false)}</span> </div> </div> </div>" +
                                                $" <div class='recent-card-footer'> <div class='recent-card-footer-subtitle'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.BillingTypeSimple, false)}</span> </div>  " +
                                                $"<div class='recent-card-footer-left'>{cardContent}</div> <div class='recent-card-footer-right'>{TimeHelpers.GetFriendlyTimeSince(DateTime.Now, shipment.LastAccess)}</div>" +
                                                $" </div> </a>";
                }
                else
                {
                    // The default layout is layout 5 without the inline-block style on the
                    // subtitle.
                    recentShipmentCardHtml = $"<a class='recent-card' href='{url}'>" +
                                                $" <div class='recent-card-header'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.OrderNumber, false)}</span>" +
                                                $" </div> <div class='recent-card-divider'></div> <div class='recent-card-subtitle'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.ShipmentNumber, false)}</span> </div>" +
                                                $" <div class='recent-card-body'>" +
                                                $" <div class='recent-card-body-center'> <div> <span>{AntiXssEncoder.HtmlEncode(shipment.CarrierAbbreviation, false)}</span> </div>" +
                                                $" <div> <span>{AntiXssEncoder.HtmlEncode(shipment.ServiceCode, false)}</span> </div> </div> </div>" +
                                                $" <div class='recent-card-footer'> <div class='recent-card-footer-subtitle'>" +
                                                $" <span>{AntiXssEncoder.HtmlEncode(shipment.BillingTypeSimple, false)}</span> </div> " +
                                                $"<div class='recent-card-footer-left'>{cardContent}</div> <div class='recent-card-footer-right'>{TimeHelpers.GetFriendlyTimeSince(DateTime.Now, shipment.LastAccess)}</div>" +
                                                $" </div> </a>";
                }


                // The card is appended before its Recall and Returns links, so they are siblings
                // after the card anchor, not nested inside it.
                htmlBuilder.Append(recentShipmentCardHtml);

                // Both links get the same ShipLinkRequest site, order and shipment values and
                // differ only in RecallOption: Recall versus HoldForReturn.
                if (recallEnabled)
                {
                    var linkRequest = new ShipLinkRequest
                    {
                        SiteName = shipment.SiteName,
                        OrderNumber = shipment.OrderNumber,
                        ShipmentNumber = shipment.ShipmentNumber,
                        IsRecall = true,
                        RecallOption = Plugins.dsBaseClass.RecallOption.Recall
                    };
                    // ToMessage gives the whole query string; the page path is resolved on its own
                    // and the two are joined with '?'.
                    var recallUrl = $"{ResolveUrl("~/Shipments.aspx")}?{linkRequest.ToMessage()}";

                    htmlBuilder.AppendFormat("<a class='recall-card' href='{0}'>Recall</a>", recallUrl);

                    var linkReturnRequest = new ShipLinkRequest
                    {
                        SiteName = shipment.SiteName,
                        OrderNumber = shipment.OrderNumber,
                        ShipmentNumber = shipment.ShipmentNumber,
                        IsRecall = true,
                        RecallOption = Plugins.dsBaseClass.RecallOption.HoldForReturn
                    };
                    var returnUrl = $"{ResolveUrl("~/Shipments.aspx")}?{linkReturnRequest.ToMessage()}";

                    htmlBuilder.AppendFormat("<a class='return-card' href='{0}'>Returns</a>", returnUrl);
                }
            }

            // Pads to three slots: one shipment adds two placeholders and none adds three. Three
            // or more add none, because the loop bound is zero or negative.
            for (int i = 0; i < 3 - recentShipments.Count; i++)
            {
                htmlBuilder.Append("<div class='recent-card-placeholder'></div>");
            }

            htmlBuilder.Append("</div>");

            // Assigning InnerHtml replaces the container's earlier markup, so repeated calls do
            // not pile up cards.
            Cards.InnerHtml = htmlBuilder.ToString();
        }

        /// <summary>
        /// Builds the same fields as layout 4 of Refresh, but as HtmlGenericControl and HtmlAnchor
        /// objects rather than a string. Text set through InnerText is HTML-encoded by the control
        /// when it renders.
        /// </summary>
        internal void RefreshNew(List<RecentShipmentInfo> recentShipments, string templateNumber, bool recallEnabled, bool enableHistoryLink)
        {
            // Clearing first makes each call replace the previous cards instead of adding to them.
            Cards.Controls.Clear();

            // Single wrapper div; it is attached to Cards only after every card, link and
            // placeholder has been added to it.
            var mainDiv = new HtmlGenericControl("div");

            foreach (var shipment in recentShipments)
            {
                // Same link rule as Refresh: a javascript no-op when history links are off,
                // otherwise the detail page with encoded order, shipment and package-total values.
                var url = !enableHistoryLink ? "javascript:void(0);" : $"{ResolveUrl("~/HistoryPages/ShipmentDetailMain.aspx")}?OrderNumber={HttpUtility.HtmlAttributeEncode(shipment.OrderNumber)}&ShipmentNumber={HttpUtility.HtmlAttributeEncode(shipment.ShipmentNumber)}&TotalPackages={HttpUtility.HtmlAttributeEncode(shipment.TotalPackages.ToString())}";
                var cardContent = shipment.CurrentPackage + " of " + shipment.TotalPackages;
                // The whole card is one anchor, so every div added below sits inside the same
                // link.
                var recentCardAnchor = new HtmlAnchor { HRef = url };
                recentCardAnchor.Attributes.Add("class", "recent-card");

                var cardHeaderDiv = new HtmlGenericControl("div");
                cardHeaderDiv.Attributes.Add("class", "recent-card-header");
                var cardHeaderSpan = new HtmlGenericControl("span") { InnerText = AntiXssEncoder.HtmlEncode(shipment.OrderNumber, false) };
                cardHeaderDiv.Controls.Add(cardHeaderSpan);
                recentCardAnchor.Controls.Add(cardHeaderDiv);

                var cardDividerDiv = new HtmlGenericControl("div");
                cardDividerDiv.Attributes.Add("class", "recent-card-divider");
                recentCardAnchor.Controls.Add(cardDividerDiv);


                var cardSubTitleDiv = new HtmlGenericControl("div");
                cardSubTitleDiv.Attributes.Add("class", "recent-card-subtitle");
                var cardSubTitleSpan = new HtmlGenericControl("span") { InnerText = AntiXssEncoder.HtmlEncode(shipment.ShipmentNumber, false) };
                cardSubTitleDiv.Controls.Add(cardSubTitleSpan);
                recentCardAnchor.Controls.Add(cardSubTitleDiv);


                // The body holds a left block for carrier and service and a right block for the
                // two totals.
                var cardBodyDiv = new HtmlGenericControl("div");
                cardBodyDiv.Attributes.Add("class", "recent-card-body");

                var cardBodyLeftDiv = new HtmlGenericControl("div");
                cardBodyLeftDiv.Attributes.Add("class", "recent-card-body-left");
                var serviceLeftDiv = new HtmlGenericControl("div");
                serviceLeftDiv.Attributes.Add("class", "recent-card-body-title");
                serviceLeftDiv.Controls.Add(new HtmlGenericControl("span") { InnerText = "Service" });
                var serviceNameDiv = new HtmlGenericControl("div");
                serviceNameDiv.Controls.Add(new HtmlGenericControl("span") { InnerText = AntiXssEncoder.HtmlEncode(shipment.CarrierAbbreviation, false) });
                // The carrier and service divs are added inside the Service title div, so they
                // render nested in it rather than after it as in the string layouts.
                serviceLeftDiv.Controls.Add(serviceNameDiv);

                var serviceCodeDiv = new HtmlGenericControl("div");
                serviceCodeDiv.Controls.Add(new HtmlGenericControl("span") { InnerText = AntiXssEncoder.HtmlEncode(shipment.ServiceCode, false) });
                serviceLeftDiv.Controls.Add(serviceCodeDiv);
                cardBodyLeftDiv.Controls.Add(serviceLeftDiv);
                cardBodyDiv.Controls.Add(cardBodyLeftDiv);


                var cardBodyRightDiv = new HtmlGenericControl("div");
                cardBodyRightDiv.Attributes.Add("class", "recent-card-body-right");
                var totalRightDiv = new HtmlGenericControl("div");
                totalRightDiv.Attributes.Add("class", "recent-card-body-title");
                totalRightDiv.Controls.Add(new HtmlGenericControl("span") { InnerText = "Total" });
                var totalPubRateDiv = new HtmlGenericControl("div");
                // The "C" format follows the current culture: under en-US, 12.5 renders as "Pub:
                // $12.50".
                totalPubRateDiv.Controls.Add(new HtmlGenericControl("span") { InnerText = "Pub: " + shipment.TotalPubRate.ToString("C") });
                totalRightDiv.Controls.Add(totalPubRateDiv);
                var totalNegRateDiv = new HtmlGenericControl("div");
                totalNegRateDiv.Controls.Add(new HtmlGenericControl("span") { InnerText = "Neg: " + shipment.TotalNegRate.ToString("C") });
                totalRightDiv.Controls.Add(totalNegRateDiv);
                cardBodyRightDiv.Controls.Add(totalRightDiv);
                cardBodyDiv.Controls.Add(cardBodyRightDiv);
                recentCardAnchor.Controls.Add(cardBodyDiv);


                // Footer order is billing description, package position, then elapsed time; the
                // order of the Controls.Add calls sets the rendered order.
                var cardFooterDiv = new HtmlGenericControl("div");
                cardFooterDiv.Attributes.Add("class", "recent-card-footer");
                var cardFooterSubTitleDiv = new HtmlGenericControl("div");
                cardFooterSubTitleDiv.Attributes.Add("class", "recent-card-footer-subtitle");
                cardFooterSubTitleDiv.Controls.Add(new HtmlGenericControl("span") { InnerText = AntiXssEncoder.HtmlEncode(shipment.BillingTypeDescription, false) });
                // Under en-US, CurrentPackage 1 of TotalPackages 3 shows "1 of 3" here.
                var cardFooterLeftDiv = new HtmlGenericControl("div") { InnerText = cardContent };
                cardFooterLeftDiv.Attributes.Add("class", "recent-card-footer-left");
                // Elapsed text comes from TimeHelpers, given the current local time and the
                // shipment's LastAccess.
                var cardFooterRightDiv = new HtmlGenericControl("div") { InnerText = TimeHelpers.GetFriendlyTimeSince(DateTime.Now, shipment.LastAccess) };
                cardFooterRightDiv.Attributes.Add("class", "recent-card-footer-right");
                cardFooterDiv.Controls.Add(cardFooterSubTitleDiv);
                cardFooterDiv.Controls.Add(cardFooterLeftDiv);
                cardFooterDiv.Controls.Add(cardFooterRightDiv);
                recentCardAnchor.Controls.Add(cardFooterDiv);
                // The card is added before the recall links, so those links render as siblings
                // after it.
                mainDiv.Controls.Add(recentCardAnchor);
                // Recall and Returns anchors share SiteName, OrderNumber and ShipmentNumber and
                // differ only in RecallOption, title and label.
                if (recallEnabled)
                {
                    var recallLinkRequest = new ShipLinkRequest
                    {
                        SiteName = shipment.SiteName,
                        OrderNumber = shipment.OrderNumber,
                        ShipmentNumber = shipment.ShipmentNumber,
                        IsRecall = true,
                        RecallOption = Plugins.dsBaseClass.RecallOption.Recall
                    };
                    // Here the query string is part of the path given to ResolveUrl, whereas
                    // Refresh resolves the bare path and appends the query afterwards.
                    var recallHtmlAnchor = new HtmlAnchor
                    {
                        HRef = ResolveUrl("~/Shipments.aspx?" + recallLinkRequest.ToMessage()),
                        Title = "Recall",
                        InnerText = "Recall"
                    };

                    recallHtmlAnchor.Attributes.Add("class", "recall-card");
                    mainDiv.Controls.Add(recallHtmlAnchor);

                    var returnLinkRequest = new ShipLinkRequest
                    {
                        SiteName = shipment.SiteName,
                        OrderNumber = shipment.OrderNumber,
                        ShipmentNumber = shipment.ShipmentNumber,
                        IsRecall = true,
                        RecallOption = Plugins.dsBaseClass.RecallOption.HoldForReturn
                    };

                    var returnHtmlAnchor = new HtmlAnchor
                    {
                        HRef = ResolveUrl("~/Shipments.aspx?" + returnLinkRequest.ToMessage()),
                        Title = "Returns",
                        InnerText = "Returns"
                    };
                    returnHtmlAnchor.Attributes.Add("class", "return-card");
                    mainDiv.Controls.Add(returnHtmlAnchor);
                }
            }

            // Same three-slot padding as Refresh: two shipments add one placeholder.
            for (int i = 0; i < 3 - recentShipments.Count; i++)
            {
                var placeholderCardAnchor = new HtmlGenericControl("div");
                placeholderCardAnchor.Attributes.Add("class", "recent-card-placeholder");
                mainDiv.Controls.Add(placeholderCardAnchor);
            }
            // After the earlier Clear, this leaves Cards with exactly one child, the finished
            // wrapper.
            Cards.Controls.Add(mainDiv);
        }
    }
}
