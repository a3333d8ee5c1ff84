/*
 * Declares a parameterless void delegate type for service-selection change notifications.
 */
namespace WeltaZo.Web.Controls
{
    public delegate void ServiceSelectionChanged();
}
