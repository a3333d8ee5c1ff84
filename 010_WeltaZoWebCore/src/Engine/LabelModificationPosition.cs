/*
 * Lists the two places, Top or Bottom, where a label modification can go.
 */
namespace WeltaZo.Web.Core.Engine
{
    public enum LabelModificationPosition
    {
        Top,
        Bottom,
    }
}
