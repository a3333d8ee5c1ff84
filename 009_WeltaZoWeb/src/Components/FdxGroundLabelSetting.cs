/*
 * One site's print mode for one service code, as FdxGroundLabels.All builds from each matching
 * database row.
 */
namespace WeltaZo.Web.Components
{
    public class FdxGroundLabelSetting
    {
        public FdxGroundLabelSetting()
        {
        }

        public string SiteName { get; set; }
           
        public FdxGroundLabels.Services Service { get; set; }
        public FdxGroundLabels.Mode Mode { get; set; }

    }
}
