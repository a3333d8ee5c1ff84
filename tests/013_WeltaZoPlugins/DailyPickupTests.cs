using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using WeltaZo.Plugins;
using WeltaZo.Plugins.DailyPickup;
using WeltaZo.Plugins.dsBaseClass;
using Xunit;

namespace WeltaZo.Tests.Plugins
{
    public class DailyPickupTests
    {
        [Theory]
        [InlineData("fsd", true, 2, PickupTimeSetting.ServiceGroup.Ground)]
        [InlineData("FDX", true, 0, PickupTimeSetting.ServiceGroup.International)]
        [InlineData("FDX", false, 0, PickupTimeSetting.ServiceGroup.Ground)]
        [InlineData("FDX", false, 2, PickupTimeSetting.ServiceGroup.Air)]
        public void ServiceGroupFollowsCarrierDestinationAndLevel(string carrier, bool international, int level, PickupTimeSetting.ServiceGroup group)
        {
            var dsBase = new dsBaseClass { CarrierAbbrev = carrier, ServiceIsInternational = international, ServiceLevel = level };

            Assert.Equal(group, CarrierServiceTypeEvaluator.GetServiceType(dsBase));
        }

        [Fact]
        public void TheServiceGroupsOwnSettingWinsOverTheCarriersAll()
        {
            var all = new PickupTimeSetting { CarrierAbbreviation = "FDX", PickupService = PickupTimeSetting.ServiceGroup.All };
            var air = new PickupTimeSetting { CarrierAbbreviation = "FDX", PickupService = PickupTimeSetting.ServiceGroup.Air };
            var settings = new[] { all, air };

            Assert.Same(air, PickupTimeEvaluator.GetSettingOfService(settings, "fdx", PickupTimeSetting.ServiceGroup.Air));
            Assert.Same(all, PickupTimeEvaluator.GetSettingOfService(settings, "FDX", PickupTimeSetting.ServiceGroup.Ground));
            Assert.Null(PickupTimeEvaluator.GetSettingOfService(settings, "UPS", PickupTimeSetting.ServiceGroup.Air));
        }

        [Fact]
        public void PastTheCutoffTheNextShipDateSkipsClosedDays()
        {
            // The site and the setting share a time zone, so the times are compared unconverted.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("test",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current.Session["SiteTimezone"] = "Eastern";
            var setting = new PickupTimeSetting
            {
                TimeZone = "Eastern",
                MondayPickupTime = "17:00", TuesdayPickupTime = "17:00", WednesdayPickupTime = "17:00",
                ThursdayPickupTime = "17:00", FridayPickupTime = "17:00",
                SaturdayPickupTime = "00:00", SundayPickupTime = "00:00"
            };
            var friday = new DateTime(2024, 3, 8);

            Assert.False(PickupTimeEvaluator.IsPastPickupTime(setting, friday.AddHours(16)));
            Assert.True(PickupTimeEvaluator.IsPastPickupTime(setting, friday.AddHours(17)));
            Assert.Equal(new DateTime(2024, 3, 11), PickupTimeEvaluator.GetFutureShipDate(setting, friday.AddHours(18)));
        }
    }
}
