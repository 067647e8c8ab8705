/*
 * Holds one in-memory table, Emp_motive, and loads it with every row of the SQLite table
 * emp_motive through a connection from project_functions.local_con. Fill clears the table first
 * unless ClearBeforeFill is false, in which case rows are appended, and returns the number of rows
 * read.
 */
using System.Data;
using System.Data.SQLite;

namespace gensalary2019
{
    /// <summary>
    /// The data set of edit_data: one table, Emp_motive.
    /// </summary>
    public class gensalaryDS : DataSet
    {
        public gensalaryDS()
        {
            // The property initializer has already built the table, so it exists here.
            Tables.Add(Emp_motive);
        }

        public Emp_motiveDataTable Emp_motive { get; } = new Emp_motiveDataTable();

        public class Emp_motiveDataTable : DataTable
        {
            public Emp_motiveDataTable() : base("Emp_motive")
            {
            }
        }
    }
}

namespace gensalary2019.gensalaryDSTableAdapters
{
    /// <summary>
    /// Fills gensalaryDS.Emp_motive from table emp_motive of salarydb.sqlite.
    /// </summary>
    public class Emp_motiveTableAdapter : System.ComponentModel.Component
    {
        public bool ClearBeforeFill { get; set; } = true;

        public int Fill(gensalaryDS.Emp_motiveDataTable dataTable)
        {
            if (ClearBeforeFill)
                dataTable.Clear();
            using (SQLiteConnection con = project_functions.local_con())
            using (SQLiteDataAdapter da = new SQLiteDataAdapter("select * from emp_motive", con))
                return da.Fill(dataTable);
        }
    }
}
