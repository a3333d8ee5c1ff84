/*
 * Loads and saves QuickRateSettings through the store inherited from
 * CachedApplicationObjectManager. GetQuickRateSettings and LoadQuickRateSettings make the same
 * Find call and return its result unchanged.
 */
namespace WeltaZo.Plugins.Settings
{
    public sealed class QuickRateSettingManager : CachedApplicationObjectManager
    {
        public QuickRateSettingManager()
        {

        }

        public QuickRateSettings GetQuickRateSettings()
        {
            return LoadQuickRateSettings();
        }


        public QuickRateSettings LoadQuickRateSettings()
        {
            return this.Find<QuickRateSettings>();
        }

        public override void Save<QuickRateSettings>(QuickRateSettings t)
        {
            base.Save<QuickRateSettings>(t);
        }       
    }
}
