/*
 * Abstract menu content base whose type, set at construction, cannot change afterwards.
 */
namespace WeltaZo.Web.Menu
{
    public abstract class MenuContent
    {
        public ContentType Type { get; private set; }

        public MenuContent(ContentType type)
        {
            this.Type = type;
        }
    }
}
