/*
 * A plain data holder with an id string, a condition string and a list of query strings.
 */
using System.Collections.Generic;

namespace CommonClass
{
    public class ClsConditionalQuery
    {
        public string PropPubStrQueryId { get; set; }
        public string PropPubStrCondQuery { get; set; }
        public List<string> PropPubStrExeQuery { get; set; }
    }
}
