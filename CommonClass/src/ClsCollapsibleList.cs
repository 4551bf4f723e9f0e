/*
 * Builds a two-level tree for one provider from the table and column rows returned by
 * ClsSqlQuerys. Each distinct table_name becomes a node whose Id is the table name. Its LstT holds
 * one child per row of that table, with the child's Id set to column_name.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommonClass
{
    public class ClsCollapsibleList
    {
        public string Id { get; set; }
        public List<ClsCollapsibleList> LstT { get; set; }
        public List<ClsCollapsibleList> FunAllT(string ProviderId)
        {
            IEnumerable<DataRow> LstRows = new ClsSqlQuerys().FunPubReturnDataSetTableDetails(int.Parse(ProviderId)).AsEnumerable();
            List<string> ExistTable = (from dr in LstRows select dr["table_name"].ToString()).Distinct().ToList();
            List<ClsCollapsibleList> LstCCollapsibleList = new List<ClsCollapsibleList>();
            foreach (var TableName in ExistTable)
            {
                ClsCollapsibleList ObjCCollapsibleList = new ClsCollapsibleList();
                ObjCCollapsibleList.Id = TableName;
                // The rows are scanned again for every table, so the work grows as tables times
                // rows. Child nodes leave LstT null.
                ObjCCollapsibleList.LstT = (from dr in LstRows where dr["table_name"].ToString() == TableName select new ClsCollapsibleList { Id = dr["column_name"].ToString() }).ToList();
                LstCCollapsibleList.Add(ObjCCollapsibleList);
            }
            return LstCCollapsibleList;
        }
    }

}
