/*
 * Runs SQL on SQLite through Microsoft.Data.Sqlite. A call without a transaction opens and
 * disposes its own connection. A call with a transaction uses that transaction's connection and
 * leaves it open. Every command is built by CreateCommand, which binds only the DBParameters whose
 * '@name' occurs in the SQL text and converts values with ToDbValue. Result sets are read by Load,
 * which picks each column's type from the values actually returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Bralerio.Shared.DataAccess
{
    /// <summary>
    /// Runs SQL on the SQLite database named by the connection string, binding DBParameters.
    /// </summary>
    public class DataLib
    {
        #region data members

        string connectionString = null;

        #endregion

        #region constructor

        public DataLib(string connectionString)
        {
            this.connectionString = connectionString;
        }

        #endregion

        #region members

        public IDbConnection GetConnection()
        {
            // Returned already open; the caller owns it and must dispose it.
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            return connection;
        }

        public DataTable ExecuteDataTable(string sql, DBParameters parameters)
        {
            DataSet dataSet = ExecuteDataSet(sql, parameters);
            // Only the first result set is kept, detached from its DataSet so it can be returned
            // alone; a query with no rows still yields a table with its columns.
            DataTable table = dataSet.Tables[0];
            dataSet.Tables.Remove(table);
            return table;
        }

        public DataSet ExecuteDataSet(string sql, DBParameters parameters)
        {
            using (IDbConnection connection = GetConnection())
            using (IDbCommand command = CreateCommand(connection, null, sql, parameters))
            using (IDataReader reader = command.ExecuteReader())
            {
                DataSet dataSet = new DataSet();
                // The do-while reads the current result set before asking for the next, so a
                // single statement still gives one table.
                do
                {
                    // Tables are named Table, Table1, Table2 and so on, in result order.
                    dataSet.Tables.Add(Load(reader, "Table" + (dataSet.Tables.Count == 0 ? "" : dataSet.Tables.Count.ToString())));
                }
                while (reader.NextResult());
                return dataSet;
            }
        }

        public int ExecuteNonQuery(string sql, DBParameters parameters)
        {
            using (IDbConnection connection = GetConnection())
            {
                // The connection is closed as soon as the statement finishes.
                return ExecuteNonQuery(sql, parameters, connection, null);
            }
        }

        public int ExecuteNonQuery(string sql, DBParameters parameters, IDbTransaction transaction)
        {
            // Uses the transaction's own connection and does not close it; committing or rolling
            // back stays with the caller.
            return ExecuteNonQuery(sql, parameters, transaction.Connection, transaction);
        }

        public object ExecuteScalar(string sql, DBParameters parameters)
        {
            using (IDbConnection connection = GetConnection())
            {
                return ExecuteScalar(sql, parameters, connection, null);
            }
        }

        public object ExecuteScalar(string sql, DBParameters parameters, IDbTransaction transaction)
        {
            return ExecuteScalar(sql, parameters, transaction.Connection, transaction);
        }

        #endregion

        #region private members

        int ExecuteNonQuery(string sql, DBParameters parameters, IDbConnection connection, IDbTransaction transaction)
        {
            using (IDbCommand command = CreateCommand(connection, transaction, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        object ExecuteScalar(string sql, DBParameters parameters, IDbConnection connection, IDbTransaction transaction)
        {
            using (IDbCommand command = CreateCommand(connection, transaction, sql, parameters))
            {
                object value = command.ExecuteScalar();
                // SQL NULL comes back as null, the same as a query that returns no row.
                return value == DBNull.Value ? null : value;
            }
        }

        static IDbCommand CreateCommand(IDbConnection connection, IDbTransaction transaction, string sql, DBParameters parameters)
        {
            SqliteCommand command = (SqliteCommand)connection.CreateCommand();
            command.CommandText = sql;
            // The cast accepts only a SqliteTransaction or null.
            command.Transaction = (SqliteTransaction)transaction;
            if (parameters != null)
            {
                foreach (var pair in parameters)
                {
                    // Whatever the stored spelling, the name gets exactly one leading '@'.
                    string name = "@" + pair.Key.TrimStart('@');
                    // Only parameters the SQL mentions are bound. The \b stops "@p1" from matching
                    // inside "@p10". The name is bound as spelled in the SQL, so pair "fundid"
                    // with SQL "= @FundID" binds "@FundID". Pairs the SQL does not mention are
                    // skipped without error.
                    Match match = Regex.Match(sql, Regex.Escape(name) + @"\b", RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        command.Parameters.AddWithValue(match.Value, ToDbValue(pair.Value));
                    }
                }
            }
            return command;
        }

        /// <summary>
        /// Reads one result set; a column's type is that of its values (long, double when numbers mix,
        /// string, byte[]), so expression columns whose first value is NULL still read right.
        /// </summary>
        static DataTable Load(IDataReader reader, string tableName)
        {
            // All rows are buffered first because each column's type depends on every value.
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
            DataTable table = new DataTable(tableName);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                // Duplicate names get a numeric suffix: a second "Amount" becomes "Amount1" and a
                // third "Amount2".
                for (int n = 1; table.Columns.Contains(name); n++)
                {
                    name = reader.GetName(i) + n;
                }
                // The distinct runtime types of the column's non-NULL values across all rows.
                List<Type> types = rows.Select(row => row[i].GetType()).Where(type => type != typeof(DBNull)).Distinct().ToList();
                // One type becomes the column type, and exactly long plus double widen to double.
                // Anything else, including a column of only NULLs or no rows, is typed object.
                // Example: values 5, 2.5 and NULL give long and double, so the column is double.
                table.Columns.Add(name, types.Count == 1 ? types[0] : types.Count == 2 && types.Contains(typeof(long)) && types.Contains(typeof(double)) ? typeof(double) : typeof(object));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        static object ToDbValue(object value)
        {
            if (value is DateTime date)
            {
                // Dates are stored as invariant 'yyyy-MM-dd HH:mm:ss' text, the same form as the
                // date literals in the test SQL, so text comparisons order them correctly.
                return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (value is bool flag)
            {
                return flag ? 1 : 0;
            }
            if (value is decimal number)
            {
                // Decimal is stored as double, so it keeps only double precision.
                return (double)number;
            }
            if (value is Enum)
            {
                // Enums are stored as their integer value; for example, AddonLicenseType.Portfolio
                // is stored as 1.
                return Convert.ToInt32(value);
            }
            return value ?? DBNull.Value;
        }

        #endregion
    }
}
