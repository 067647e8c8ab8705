// Stand-in for System.Data.OleDb, which Mono does not implement, and for the ACE provider, a
// Windows component. An "Excel 12.0" source (Extended Properties, with HDR as ACE reads it) is
// read through ExcelDataReader; any other provider answers as Windows does when it is not
// installed. Only the members the program calls are here.
using System.Collections;
using System.Data.Common;
using System.IO;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        DataSet book;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        public void Open()
        {
            DbConnectionStringBuilder cs = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string provider = cs.ContainsKey("Provider") ? Convert.ToString(cs["Provider"]) : "";
            string properties = cs.ContainsKey("Extended Properties") ? Convert.ToString(cs["Extended Properties"]) : "";
            if (!provider.StartsWith("Microsoft.ACE.OLEDB", StringComparison.OrdinalIgnoreCase) || !properties.StartsWith("Excel", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The '" + provider + "' provider is not registered on the local machine.");
            bool header = properties.Replace(" ", "").ToUpperInvariant().IndexOf("HDR=NO") < 0;
            book = new DataSet();
            using (FileStream stream = File.Open(Convert.ToString(cs["Data Source"]), FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                do
                {
                    // Each sheet becomes a table named after the worksheet with a trailing $, as
                    // ACE names sheets; for example, a sheet Sheet1 is read as the table Sheet1$.
                    DataTable sheet = book.Tables.Add(reader.Name + "$");
                    bool first = true;
                    while (reader.Read())
                    {
                        while (sheet.Columns.Count < reader.FieldCount)
                            sheet.Columns.Add("F" + (sheet.Columns.Count + 1), typeof(object));
                        object[] row = new object[reader.FieldCount];
                        for (int c = 0; c < row.Length; c++)
                            row[c] = reader.GetValue(c) ?? DBNull.Value;
                        if (first && header)
                            for (int c = 0; c < row.Length; c++)
                            {
                                if (Convert.ToString(row[c]) != "" && !sheet.Columns.Contains(Convert.ToString(row[c])))
                                    sheet.Columns[c].ColumnName = Convert.ToString(row[c]);
                            }
                        else
                            sheet.Rows.Add(row);
                        first = false;
                    }
                }
                while (reader.NextResult());
        }

        public void Close()
        {
            book = null;
        }

        /// <summary>"Tables": one row a sheet (TABLE_NAME "Sheet1$"); "Columns": its COLUMN_NAMEs.</summary>
        public DataTable GetSchema(string collection, params string[] restrictions)
        {
            // Only TABLE_NAME and COLUMN_NAME are filled, where OleDb's schema tables carry
            // further columns such as TABLE_TYPE and DATA_TYPE.
            DataTable schema = new DataTable(collection);
            schema.Columns.Add("TABLE_NAME");
            schema.Columns.Add("COLUMN_NAME");
            foreach (DataTable sheet in book.Tables)
                if (collection == "Tables")
                    schema.Rows.Add(sheet.TableName, null);
                else if (restrictions.Length < 3 || restrictions[2] == null || restrictions[2] == sheet.TableName)
                    foreach (DataColumn c in sheet.Columns)
                        schema.Rows.Add(sheet.TableName, c.ColumnName);
            return schema;
        }

        internal DataTable sheet(string select)
        {
            // Only the name between the first pair of brackets is used, so the column list, WHERE
            // and every other clause of the SELECT are ignored and the whole sheet comes back.
            int from = select.IndexOf('[') + 1;
            return book.Tables[select.Substring(from, select.IndexOf(']', from) - from)];
        }
    }

    public class OleDbCommand
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Connection.sheet(CommandText).CreateDataReader());
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable table)
        {
            // The count returned is every row in the table after loading, where
            // OleDbDataAdapter.Fill returns only the rows it added.
            table.Load(SelectCommand.ExecuteReader());
            return table.Rows.Count;
        }
    }

    /// <summary>The rows of a sheet, read as a DataTableReader reads them.</summary>
    public class OleDbDataReader : DbDataReader
    {
        readonly DataTableReader rows;

        internal OleDbDataReader(DataTableReader rows)
        {
            this.rows = rows;
        }

        public override object this[int ordinal] => rows[ordinal];
        public override object this[string name] => rows[name];
        public override int Depth => rows.Depth;
        public override int FieldCount => rows.FieldCount;
        public override bool HasRows => rows.HasRows;
        public override bool IsClosed => rows.IsClosed;
        public override int RecordsAffected => rows.RecordsAffected;
        public override bool GetBoolean(int ordinal) => rows.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => rows.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => rows.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => rows.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => rows.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => rows.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => rows.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => rows.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => rows.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => rows.GetEnumerator();
        public override Type GetFieldType(int ordinal) => rows.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => rows.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => rows.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => rows.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => rows.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => rows.GetInt64(ordinal);
        public override string GetName(int ordinal) => rows.GetName(ordinal);
        public override int GetOrdinal(string name) => rows.GetOrdinal(name);
        public override DataTable GetSchemaTable() => rows.GetSchemaTable();
        public override string GetString(int ordinal) => rows.GetString(ordinal);
        public override object GetValue(int ordinal) => rows.GetValue(ordinal);
        public override int GetValues(object[] values) => rows.GetValues(values);
        public override bool IsDBNull(int ordinal) => rows.IsDBNull(ordinal);
        public override bool NextResult() => rows.NextResult();
        public override bool Read() => rows.Read();
        public override void Close() => rows.Close();
    }
}
