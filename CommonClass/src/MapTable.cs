/*
 * A data holder that pairs a destination column name with a mapped column name.
 */
namespace CommonClass
{
    public class MapTable
    {
        public string DestColmnName { get; set; }
        public string MapColmnName { get; set; }
    }
}
