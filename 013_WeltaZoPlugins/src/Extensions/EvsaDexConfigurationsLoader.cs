namespace WeltaZo.Plugins.Extensions {
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Core.EvsaDex;
#endif
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Static façade over the EvsaDex datasources that callers use in place of the internal
    /// classes.
    /// </summary>
    public sealed class EvsaDexConfigurationsLoader {
        /// <summary>
        /// This path is set but nothing in this class reads it; the data comes from the database.
        /// </summary>
        private static readonly string fileLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins/Shipments/EvsaDex.dat");

        private EvsaDexConfigurationsLoader() {
        }

        public static IEnumerable<CarrierMapping> GetCarrierMappings() {
            return EvsaDexCarrierMappingsDatasource.GetData();
        }

        public static CarrierMapping FindCarrierMapping(string carrierAbbreviation) {
            return EvsaDexCarrierMappingsDatasource.FindByCarrierAbbreviation(carrierAbbreviation);
        }

        /// <summary>
        /// Insert ignores incomplete mappings without error and throws if the courier code belongs
        /// to another carrier.
        /// </summary>
        public static void AddCarrierMapping(CarrierMapping carrierMapping) {
            EvsaDexCarrierMappingsDatasource.Insert(carrierMapping);
        }

        /// <summary>
        /// Deletes by carrier abbreviation alone; the courier code in the argument is ignored.
        /// </summary>
        public static void RemoveCarrierMapping(CarrierMapping carrierMapping) {
            EvsaDexCarrierMappingsDatasource.Delete(carrierMapping);
        }

        public static EvsaDexSettings GetEvsaDexSettings() {
            return EvsaDexSettingsDatasource.GetData();
        }

        public static void EditEvsaDexSettings(EvsaDexSettings settings) {
            EvsaDexSettingsDatasource.Update(settings);
        }

        public static IEnumerable<EvsaDexMessageSetting> GetMessageSettings() {
            return EvsaDexMessageSettingsDatasource.GetData();
        }

        public static EvsaDexMessageSetting FindMessageSetting(string siteName) {
            return EvsaDexMessageSettingsDatasource.Find(siteName);
        }

        public static void EditMessageSetting(EvsaDexMessageSetting setting) {
            EvsaDexMessageSettingsDatasource.Update(setting);
        }

        public static void RemoveMessageSetting(EvsaDexMessageSetting setting) {
            EvsaDexMessageSettingsDatasource.Delete(setting);
        }

        public static IEnumerable<SignatureRequiredSetting> GetSignatureRequiredSettings() {
            return EvsaDexSignatureRequiredSettingsDatasource.GetData();
        }

        /// <summary>
        /// An unknown value falls back to SignatureRequiredOption.None rather than null, so a
        /// missing setting looks the same as one set to None.
        /// </summary>
        public static SignatureRequiredOption FindSignatureRequiredOption(string value) {
            SignatureRequiredSetting setting = EvsaDexSignatureRequiredSettingsDatasource.Find(value);
            if (setting == null) {
                return SignatureRequiredOption.None;
            }

            return setting.SignatureOption;
        }

        public static void AddSignatureRequiredSetting(SignatureRequiredSetting setting) {
            EvsaDexSignatureRequiredSettingsDatasource.Insert(setting);
        }

        public static void RemoveSignatureRequiredSetting(SignatureRequiredSetting setting) {
            EvsaDexSignatureRequiredSettingsDatasource.Delete(setting);
        }

        /// <summary>
        /// Returns null when the carrier has no mapping; callers must handle that.
        /// </summary>
        public static string FindEvsaDexCourierCode(string weltaZoCarrierAbbrev) {
            CarrierMapping mapping = EvsaDexCarrierMappingsDatasource.FindByCarrierAbbreviation(weltaZoCarrierAbbrev); 
            if (mapping == null) return null;

            return mapping.EvsaDexCourierCode;
        }

        /// <summary>
        /// Returns null when the code has no mapping; if several carriers share the code, which one
        /// is returned is not defined.
        /// </summary>
        public static string FindWeltaZoCarrierAbbrev(string evsaDexCourierCode) {
            CarrierMapping mapping = EvsaDexCarrierMappingsDatasource.FindByCourierCode(evsaDexCourierCode);
            if (mapping == null) return null;

            return mapping.WeltaZoCarrierAbbrev;
        }

        public static IEnumerable<EvsaDexOrderNumberMapping> GetOrderNumberMappings() {
            return EvsaDexOrderNumberMappingsDatasource.GetData();
        }

        public static EvsaDexOrderNumberMapping FindOrderNumberMapping(string orderNumberMappingType, string pattern) {
            return EvsaDexOrderNumberMappingsDatasource.Find(orderNumberMappingType, pattern);
        }

        /// <summary>
        /// Adds a mapping or, for a type and pattern already present, replaces its source and
        /// shipper ids.
        /// </summary>
        public static void AddOrderNumberMapping(EvsaDexOrderNumberMapping mapping) {
            EvsaDexOrderNumberMappingsDatasource.Insert(mapping);
        }

        /// <summary>
        /// Deletes by row id, which comes from GetOrderNumberMappings; an unknown id does nothing.
        /// </summary>
        public static void RemoveOrderNumberMapping(int id) {
            EvsaDexOrderNumberMappingsDatasource.Delete(id);
        }

        public static IEnumerable<string> GetOrderNumberMappingTypes() {
            return EvsaDexOrderNumberMappingsDatasource.GetOrderNumberMappingTypes();
        }
    }
}
