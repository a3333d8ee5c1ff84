/*
 * Inherits cached, JSON-backed Find and Save from its base class unchanged.
 */
using System.Data.OleDb;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Plugins.Settings {
    public sealed class AssurantSettingManager : CachedApplicationObjectManager {
    }
}
