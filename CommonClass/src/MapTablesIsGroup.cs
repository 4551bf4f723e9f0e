/*
 * A data holder that pairs a column name with a boolean grouping flag.
 */
namespace CommonClass
{
    public class MapTablesIsGroup
    {
        public string MapColmnName { get; set; }
        public bool MapColumnIsGroup { get; set; }
    }
}
