/*
 * Wraps a DataLib so callers pass SQL plus alternating parameter names and values instead of
 * building DBParameters themselves. Table, Scalar, Execute and DataSet all build their parameters
 * through Parameters. InList grows a caller-held name/value list while it writes the matching
 * placeholders, and that list is later handed to one of those methods. SaveRows writes a DataTable
 * as one upsert per row. Quote makes table and column names safe to splice into SQLite text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    /// <summary>
    /// The funds side's common library. Its members are split over the CommonLibBL.*.cs files by area.
    /// </summary>
    public partial class CommonLibBL
    {
        #region data members

        /// <summary>
        /// Set once by the constructor; every query helper here and in the derived class runs
        /// through it.
        /// </summary>
        protected DataLib dataLibrary = null;

        #endregion

        #region constructor

        public CommonLibBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        #endregion

        #region helpers

        /// <summary>DBParameters from name, value, name, value, ...</summary>
        protected static DBParameters Parameters(params object[] namesAndValues)
        {
            DBParameters parameters = new DBParameters();
            // Reads the array two items at a time, so a trailing unpaired item is ignored: ("A",
            // 1, "B") adds only A. A name that is not a string throws InvalidCastException.
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                parameters.Add((string)namesAndValues[i], namesAndValues[i + 1]);
            }
            return parameters;
        }

        protected DataTable Table(string sql, params object[] namesAndValues)
        {
            return dataLibrary.ExecuteDataTable(sql, Parameters(namesAndValues));
        }

        protected object Scalar(string sql, params object[] namesAndValues)
        {
            return dataLibrary.ExecuteScalar(sql, Parameters(namesAndValues));
        }

        protected int Execute(string sql, params object[] namesAndValues)
        {
            return dataLibrary.ExecuteNonQuery(sql, Parameters(namesAndValues));
        }

        /// <summary>"@Name0, @Name1, ..." for the values, their pairs added to namesAndValues.</summary>
        protected static string InList(string name, IEnumerable<object> values, List<object> namesAndValues)
        {
            // For name "MembID" and values 7, 9 this returns "@MembID0, @MembID1" and appends
            // "MembID0", 7, "MembID1", 9 to namesAndValues; names.Count gives each value its
            // index.
            List<string> names = new List<string>();
            foreach (object value in values)
            {
                names.Add("@" + name + names.Count);
                // The name is read after Add, so Count - 1 is the index just used for the
                // placeholder.
                namesAndValues.Add(name + (names.Count - 1));
                namesAndValues.Add(value);
            }
            // With no values the list becomes "NULL", so "IN (NULL)" stays valid SQL and matches
            // no row.
            return names.Count == 0 ? "NULL" : string.Join(", ", names);
        }

        protected static IEnumerable<object> ColumnValues(DataView view, string column)
        {
            return view.Cast<DataRowView>().Select(row => row[column]);
        }

        /// <summary>Inserts each row of the DataTable in the named table, by its column names; a row whose key exists updates just its columns.</summary>
        protected bool SaveRows(string tableName, DataTable rows)
        {
            // The column list, placeholders and update list are built once from the DataTable's
            // columns and reused for every row.
            string columns = string.Join(", ", rows.Columns.Cast<DataColumn>().Select(column => Quote(column.ColumnName)));
            string values = string.Join(", ", rows.Columns.Cast<DataColumn>().Select(column => "@" + column.ColumnName));
            string updates = string.Join(", ", rows.Columns.Cast<DataColumn>().Select(column => Quote(column.ColumnName) + " = excluded." + Quote(column.ColumnName)));
            // Each row runs its own statement with parameters taken from that row, and the
            // affected counts are summed: true when any row wrote, false for an empty table.
            return rows.Rows.Cast<DataRow>().Sum(row => dataLibrary.ExecuteNonQuery("INSERT INTO " + Quote(tableName) + " (" + columns + ") VALUES (" + values + ") ON CONFLICT DO UPDATE SET " + updates,
                DBParameters.FromRow(row))) > 0;
        }

        protected DataSet DataSet(string sql, params object[] namesAndValues)
        {
            return dataLibrary.ExecuteDataSet(sql, Parameters(namesAndValues));
        }

        protected string Setting(string settingName)
        {
            // Convert.ToString turns a missing setting into "", which is the empty value callers
            // test for.
            return Convert.ToString(Scalar("SELECT SettingValue FROM Settings WHERE SettingName = @SettingName", "SettingName", settingName));
        }

        /// <summary>A table or column name quoted as an SQLite identifier.</summary>
        protected static string Quote(string name)
        {
            // Doubles embedded quotes and wraps the name: my"col becomes "my""col".
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        protected static DataRow FirstRow(DataTable table)
        {
            // Null rather than an exception when the query returned no rows.
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        #endregion
    }
}
