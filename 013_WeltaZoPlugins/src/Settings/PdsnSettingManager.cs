/*
 * Loads and saves the single PdsnSetting through the store inherited from
 * CachedApplicationObjectManager. GetPdsnSettings and GetPdsnSetting both return whatever Find
 * yields, null included.
 */
namespace WeltaZo.Plugins.Settings
{
    public sealed class PdsnSettingManager : CachedApplicationObjectManager
    {
        public PdsnSettingManager()
        {

        }

        public PdsnSetting GetPdsnSettings()
        {
            return LoadPdsnSetting();
        }


        private PdsnSetting LoadPdsnSetting()
        {
            return this.Find<PdsnSetting>();
        }

        /// <summary>
        /// The type parameter named PdsnSetting hides the class of the same name inside this
        /// method, and the call passes straight through to the base Save.
        /// </summary>
        public override void Save<PdsnSetting>(PdsnSetting t)
        {
            base.Save<PdsnSetting>(t);
        }
        
        public PdsnSetting GetPdsnSetting()
        {
            PdsnSetting allSettings = this.GetPdsnSettings();
            if (allSettings != null)
            {
                return allSettings;
            }
            return null;
        }

    }
}
