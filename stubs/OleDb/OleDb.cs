// Stand-in for System.Data.OleDb with the ACE and Jet OLE DB providers reading a workbook: Mono's
// own System.Data.OleDb throws NotImplementedException (and its finalizer ends the process).
// Compiled (internal) into each project that uses OLE DB. It reads the workbook named by
// "Data Source" (.xls or .xlsx) with ExcelDataReader, for the statements the code sends:
// SELECT * | <column> [as <alias>], ... FROM [<sheet>$<first cell>:<last cell>] (range optional).
// A range keeps its width (cells past the sheet's last column read as empty) and is cut to the
// rows the sheet uses; with no range, the sheet's used columns are read. HDR=YES takes the range's first row as
// the column names; with HDR=NO the columns are F1..Fn. A string with no HDR reads as HDR=YES
// when it has Extended Properties (the provider's default) and as HDR=NO when it has none.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    internal class OleDbConnection : DbConnection
    {
        private ConnectionState _State = ConnectionState.Closed;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }
        public override string Database => "";
        public override string DataSource => Regex.Match(ConnectionString, @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
        public override string ServerVersion => "";
        public override ConnectionState State => _State;
        public override void ChangeDatabase(string databaseName) { }
        /// <summary>
        /// Open only sets the state and never touches the file, unlike System.Data.OleDb, which
        /// connects to the provider and fails there on a missing workbook; in this stub that error
        /// comes at ExecuteReader.
        /// </summary>
        public override void Open() { _State = ConnectionState.Open; }
        public override void Close() { _State = ConnectionState.Closed; }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
        protected override DbCommand CreateDbCommand() => new OleDbCommand(null, this);

        internal bool PropPubBlnHeader => Regex.IsMatch(ConnectionString, @"HDR\s*=\s*YES", RegexOptions.IgnoreCase)
            || (!Regex.IsMatch(ConnectionString, @"HDR\s*=", RegexOptions.IgnoreCase) && Regex.IsMatch(ConnectionString, @"Extended Properties", RegexOptions.IgnoreCase));
    }

    internal class OleDbCommand : DbCommand
    {
        public OleDbCommand() { }

        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; DbConnection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        /// <summary>
        /// Parameters is null in this stub, unlike System.Data.OleDb, which always gives a
        /// collection.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection => null;
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override void Prepare() { }
        /// <summary>
        /// ExecuteNonQuery and ExecuteScalar throw in this stub, while the real command runs the
        /// statement.
        /// </summary>
        public override int ExecuteNonQuery() => throw new NotSupportedException();
        public override object ExecuteScalar() => throw new NotSupportedException();
        protected override DbParameter CreateDbParameter() => throw new NotSupportedException();
        /// <summary>
        /// The behavior argument is ignored, so CommandBehavior.CloseConnection leaves the
        /// connection open, unlike System.Data.OleDb.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader();

        public new OleDbDataReader ExecuteReader()
        {
            Match objMatch = Regex.Match(CommandText, @"^\s*select\s+(.+?)\s+from\s+\[(.+?)\$(?:([A-Z]+)(\d+):([A-Z]+)(\d+))?\]", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!objMatch.Success) throw new NotSupportedException("Statement not read by the stand-in: " + CommandText);
            int intRow1 = 1, intCol1 = 1, intRow2 = int.MaxValue, intCol2 = int.MaxValue;
            if (objMatch.Groups[3].Success)
            {
                intCol1 = FunColumnNumber(objMatch.Groups[3].Value); intRow1 = int.Parse(objMatch.Groups[4].Value);
                intCol2 = FunColumnNumber(objMatch.Groups[5].Value); intRow2 = int.Parse(objMatch.Groups[6].Value);
            }
            List<object[]> lstRows = new List<object[]>();
            using (FileStream objStream = File.OpenRead(((OleDbConnection)DbConnection).DataSource))
            using (IExcelDataReader objReader = ExcelReaderFactory.CreateReader(objStream))
            {
                while (!objReader.Name.Equals(objMatch.Groups[2].Value, StringComparison.OrdinalIgnoreCase))
                    if (!objReader.NextResult()) throw new InvalidOperationException("'" + objMatch.Groups[2].Value + "$' is not a valid name.");
                for (int intRow = 1; intRow <= intRow2 && objReader.Read(); intRow++)
                    if (intRow >= intRow1)
                        lstRows.Add(Enumerable.Range(intCol1 - 1, (intCol2 == int.MaxValue ? objReader.FieldCount : intCol2) - intCol1 + 1).Select(i => i < objReader.FieldCount ? objReader.GetValue(i) : null).ToArray());
            }
            while (lstRows.Count > 0 && lstRows[lstRows.Count - 1].All(x => x == null)) lstRows.RemoveAt(lstRows.Count - 1);

            DataTable objTable = new DataTable();
            bool blnHeader = ((OleDbConnection)DbConnection).PropPubBlnHeader && lstRows.Count > 0;
            for (int i = 0; i < (lstRows.Count > 0 ? lstRows[0].Length : 0); i++)
                objTable.Columns.Add(blnHeader && lstRows[0][i] != null ? lstRows[0][i].ToString() : "F" + (i + 1), typeof(object));
            foreach (object[] arrRow in lstRows.Skip(blnHeader ? 1 : 0))
                objTable.Rows.Add(arrRow.Select(x => x ?? DBNull.Value).ToArray());

            string strColumns = objMatch.Groups[1].Value.Trim();
            if (strColumns != "*")
            {
                string[] arrItems = strColumns.Split(',');
                for (int i = 0; i < arrItems.Length; i++)
                {
                    string[] arrName = Regex.Split(arrItems[i].Trim(), @"\s+as\s+", RegexOptions.IgnoreCase);
                    DataColumn objColumn = objTable.Columns[arrName[0].Trim('[', ']')];
                    if (objColumn == null) throw new InvalidOperationException("No value given for column " + arrName[0]);
                    objColumn.ColumnName = arrName[arrName.Length - 1].Trim('[', ']');
                    objColumn.SetOrdinal(i);
                }
                while (objTable.Columns.Count > arrItems.Length) objTable.Columns.RemoveAt(arrItems.Length);
            }
            return new OleDbDataReader(objTable.CreateDataReader());
        }

        private static int FunColumnNumber(string strColumn)
        {
            return strColumn.ToUpper().Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
        }
    }

    internal class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter() { }

        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
    }

    /// <summary>The rows of one statement, read through a DataTableReader.</summary>
    internal class OleDbDataReader : DbDataReader
    {
        private readonly DataTableReader Reader;

        internal OleDbDataReader(DataTableReader reader) { Reader = reader; }

        public override int Depth => Reader.Depth;
        public override int FieldCount => Reader.FieldCount;
        public override bool HasRows => Reader.HasRows;
        public override bool IsClosed => Reader.IsClosed;
        public override int RecordsAffected => Reader.RecordsAffected;
        public override object this[int ordinal] => Reader[ordinal];
        public override object this[string name] => Reader[name];
        public override void Close() => Reader.Close();
        public override DataTable GetSchemaTable() => Reader.GetSchemaTable();
        public override bool NextResult() => Reader.NextResult();
        public override bool Read() => Reader.Read();
        public override bool GetBoolean(int ordinal) => Reader.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => Reader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => Reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => Reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => Reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => Reader.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => Reader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => Reader.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => Reader.GetDouble(ordinal);
        public override Collections.IEnumerator GetEnumerator() => Reader.GetEnumerator();
        public override Type GetFieldType(int ordinal) => Reader.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => Reader.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => Reader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => Reader.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => Reader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => Reader.GetInt64(ordinal);
        public override string GetName(int ordinal) => Reader.GetName(ordinal);
        public override int GetOrdinal(string name) => Reader.GetOrdinal(name);
        public override string GetString(int ordinal) => Reader.GetString(ordinal);
        public override object GetValue(int ordinal) => Reader.GetValue(ordinal);
        public override int GetValues(object[] values) => Reader.GetValues(values);
        public override bool IsDBNull(int ordinal) => Reader.IsDBNull(ordinal);
    }
}
