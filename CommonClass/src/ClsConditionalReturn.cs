/*
 * A plain data holder with an id string, an integer status and a list of integers.
 */
using System.Collections.Generic;

namespace CommonClass
{
    public class ClsConditionalReturn
    {
        public string PropPubStrQueryId { get; set; }
        public int PropPubIntQueryStatus { get; set; }
        public List<int> PropPubIntNoOfRowsAffected { get; set; }
    }
}
