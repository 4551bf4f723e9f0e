/*
 * A data holder that wraps a sequence of MapTable column-name pairs and has no logic.
 */
using System.Collections.Generic;

namespace CommonClass
{
    public class MapTables
    {
        public IEnumerable<MapTable> LstMapTable { get; set; }
    }
}
