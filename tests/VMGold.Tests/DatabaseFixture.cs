using System;
using System.IO;

using Bralerio.Shared.DataAccess;

namespace VMGold.Tests
{
    /// <summary>
    /// Each test gets a new SQLite file in a temp folder with VMGold.sql run on it.
    /// </summary>
    public abstract class DatabaseFixture : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "vmgold-" + Guid.NewGuid().ToString("N"));
        protected readonly DataLib dataLib;

        protected DatabaseFixture()
        {
            Directory.CreateDirectory(folder);
            dataLib = new DataLib("Data Source=" + Path.Combine(folder, "vmgold.db") + ";Pooling=False");
            dataLib.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "VMGold.sql")), null);
        }

        /// <summary>Runs SQL with the values bound as @p0, @p1, ...</summary>
        protected void Exec(string sql, params object[] values)
        {
            DBParameters parameters = new DBParameters();
            for (int i = 0; i < values.Length; i++)
            {
                parameters.Add("p" + i, values[i]);
            }
            dataLib.ExecuteNonQuery(sql, parameters);
        }

        protected object Scalar(string sql)
        {
            return dataLib.ExecuteScalar(sql, null);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
