using System;
using System.Data;
using System.Linq;

namespace CommonClass.Example
{
    /// <summary>
    /// Runs CommonClass against provider 1016 of the XML database (the program's own MySQL):
    /// ClsCollapsibleList.FunAllT lists its tables with their columns, and
    /// ClsSqlQuerys.FunPubStaReturnDataSet runs a query (the first argument, or a default one).
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // RepositoryPath is relative to the program's folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            Console.WriteLine("Tables of provider 1016 (ClsCollapsibleList.FunAllT):");
            foreach (ClsCollapsibleList ObjTable in new ClsCollapsibleList().FunAllT("1016"))
            {
                Console.WriteLine("  " + ObjTable.Id + ": " + string.Join(", ", ObjTable.LstT.Select(c => c.Id)));
            }

            string StrQuery = args.Length > 0 ? args[0] : "SELECT table_name, table_rows FROM information_schema.tables WHERE table_schema = DATABASE() ORDER BY table_name";
            Console.WriteLine("Query on provider 1016 (ClsSqlQuerys.FunPubStaReturnDataSet): " + StrQuery);
            DataTable DtResult = new ClsSqlQuerys().FunPubStaReturnDataSet(1016, StrQuery).Tables[0];
            Console.WriteLine("  " + string.Join(" | ", DtResult.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow dr in DtResult.Rows)
            {
                Console.WriteLine("  " + string.Join(" | ", dr.ItemArray));
            }
            Console.WriteLine(DtResult.Rows.Count + " row(s).");
        }
    }
}
