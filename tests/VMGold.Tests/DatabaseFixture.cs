/*
 * Gives each test instance its own SQLite file in a new temp folder, built by running VMGold.sql,
 * and deletes the folder on Dispose. The helpers wrap DataLib: Exec binds values positionally as
 * @p0, @p1 and so on, Pairs and Rows build parameters and tables, and Scalar reads one value.
 * SeedFunds and Tran insert rows with fixed IDs that the tests' assertions depend on.
 */
using System;
using System.Data;
using System.IO;

using Bralerio.Shared.DataAccess;

namespace VMGold.Tests
{
    /// <summary>
    /// Each test gets a new SQLite file in a temp folder with VMGold.sql run on it.
    /// </summary>
    public abstract class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives every test instance a folder of its own.
        /// </summary>
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "vmgold-" + Guid.NewGuid().ToString("N"));
        protected readonly DataLib dataLib;

        protected DatabaseFixture()
        {
            Directory.CreateDirectory(folder);
            // Pooling=False stops closed connections from being pooled, so nothing holds the file
            // when Dispose deletes the folder.
            dataLib = new DataLib("Data Source=" + Path.Combine(folder, "vmgold.db") + ";Pooling=False");
            // The whole script runs as one command, and with null parameters nothing is bound.
            dataLib.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "VMGold.sql")), null);
        }

        /// <summary>Runs SQL with the values bound as @p0, @p1, ...</summary>
        protected void Exec(string sql, params object[] values)
        {
            DBParameters parameters = new DBParameters();
            for (int i = 0; i < values.Length; i++)
            {
                // Names are given without '@'; CreateCommand adds it and skips any value whose
                // placeholder the SQL does not use.
                parameters.Add("p" + i, values[i]);
            }
            dataLib.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>One AMC, two funds with NAVs, transaction types, a group with two members and their folios.</summary>
        protected void SeedFunds()
        {
            Exec("INSERT INTO AMCMaster VALUES (1, 'Alpha Mutual Fund'), (2, 'Beta Asset Management')");
            Exec("INSERT INTO FundMaster VALUES (10, 1, 'Alpha Equity', 'INF000A01', 1), (11, 1, 'Alpha Debt', 'INF000A02', 2)");
            // Fund 10's latest NAV is 15 on 2024-01-02, which the health-check valuation uses.
            Exec("INSERT INTO NAVMaster (FundID, NAVDate, NAV) VALUES (10, '2023-01-02 00:00:00', 10), (10, '2023-06-01 00:00:00', 12), "
                + "(10, '2023-12-01 00:00:00', 14), (10, '2024-01-02 00:00:00', 15), (11, '2024-01-02 00:00:00', 20)");
            Exec("INSERT INTO TranTypeMaster VALUES (1, 'Purchase', 1, 0, 0), (2, 'Redemption', -1, 0, 0), (3, 'Switch In', 1, 1, 0), "
                + "(4, 'Switch Out', -1, 1, 0), (5, 'Dividend Payout', 0, 0, 1), (6, 'Dividend Reinvest', 1, 0, 1)");
            Exec("INSERT INTO GroupMaster VALUES (1, 'G001', 'Sharma Family', 100)");
            Exec("INSERT INTO MemberMaster (MembID, GrouID, MembName) VALUES (100, 1, 'Ravi Sharma'), (101, 1, 'Asha Sharma')");
            Exec("INSERT INTO FolioMaster (FoliID, AMCID, MembID, FolioNo) VALUES (1000, 1, 100, 'F-1'), (1001, 1, 101, 'F-2')");
        }

        /// <summary>A transaction of folio 1000 (member 100) in fund 10.</summary>
        protected void Tran(int tranID, string date, int tranTypeID, double amount, double units, string regiTranNumb = null)
        {
            // The NAV is computed in SQL as amount ÷ units; a null regiTranNumb is stored as NULL.
            Exec("INSERT INTO MFTransaction (TranID, AMCID, FoliID, FundID, MembID, TranDate, TranTypeID, Amount, Units, NAV, RegiTranNumb) "
                + "VALUES (@p0, 1, 1000, 10, 100, @p1, @p2, @p3, @p4, @p3 / @p4, @p5)", tranID, DateTime.Parse(date), tranTypeID, amount, units, regiTranNumb);
        }

        protected static DBParameters Pairs(params object[] namesAndValues)
        {
            DBParameters parameters = new DBParameters();
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                // Arguments alternate name then value, so the count must be even, or reading the
                // last value throws.
                parameters.Add((string)namesAndValues[i], namesAndValues[i + 1]);
            }
            return parameters;
        }

        /// <summary>A one-column table with a row per value.</summary>
        protected static DataTable Rows(string column, params object[] values)
        {
            DataTable table = new DataTable();
            // The column type comes from the first value, so at least one value is required and
            // the rest must fit that type.
            table.Columns.Add(column, values[0].GetType());
            foreach (object value in values)
            {
                table.Rows.Add(value);
            }
            return table;
        }

        protected object Scalar(string sql)
        {
            // Returns null for SQL NULL or when there is no row.
            return dataLib.ExecuteScalar(sql, null);
        }

        public void Dispose()
        {
            // A recursive delete removes the database file together with the folder.
            Directory.Delete(folder, true);
        }
    }
}
