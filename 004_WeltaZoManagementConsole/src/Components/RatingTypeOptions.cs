/*
 * Three rating choices, with None as the zero value and therefore the default.
 */
namespace WeltaZo.ManagementConsole.Components
{
    public enum RatingTypeOptions
    {
        None = 0,
        Package = 1,
        Freight = 2
    }
}
