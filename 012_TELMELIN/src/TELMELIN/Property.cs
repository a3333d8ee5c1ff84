/*
 * A single named setting value, grouped by Subject and stored as a LiteDB document keyed by Id.
 */
namespace TELMELIN
{
    internal class Property
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Subject { get; set; }
    }
}
