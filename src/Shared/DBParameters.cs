/*
 * Holds an ordered list of name/value pairs that DataLib binds as SQL parameters. Names match
 * case-insensitively and ignore a leading '@', so "@FundID" and "fundid" reach the same entry
 * through Contains and the indexer. Add never checks for an existing name, so duplicates can sit
 * side by side, and lookups see only the first of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Bralerio.Shared.DataAccess
{
    /// <summary>
    /// An ordered collection of name/value pairs that DataLib binds as command parameters.
    /// </summary>
    public class DBParameters : IEnumerable<KeyValuePair<string, object>>
    {
        #region data members

        /// <summary>
        /// A list keeps the pairs in insertion order, which is the order DataLib walks them;
        /// lookups scan it linearly.
        /// </summary>
        List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        #endregion

        #region members

        /// <summary>One pair per column of the row, named after the column.</summary>
        public static DBParameters FromRow(DataRow row)
        {
            DBParameters parameters = new DBParameters();
            foreach (DataColumn column in row.Table.Columns)
            {
                // Every column is copied, DBNull cells included, so the pair count equals the
                // column count.
                parameters.Add(column.ColumnName, row[column]);
            }
            return parameters;
        }

        public void Add(string name, object value)
        {
            // Null becomes DBNull.Value so the provider sends SQL NULL; the name is kept as given,
            // with or without '@'.
            items.Add(new KeyValuePair<string, object>(name, value ?? DBNull.Value));
        }

        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        public object this[string name]
        {
            get
            {
                int index = IndexOf(name);
                // An absent name reads as null, while a name set to null reads as DBNull.Value, so
                // the two cases stay distinguishable.
                return index < 0 ? null : items[index].Value;
            }
            set
            {
                int index = IndexOf(name);
                // A missing name is appended; an existing one is replaced in place at the first
                // match, keeping its position but taking the new spelling of the name.
                if (index < 0)
                {
                    Add(name, value);
                }
                else
                {
                    items[index] = new KeyValuePair<string, object>(name, value ?? DBNull.Value);
                }
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int IndexOf(string name)
        {
            // Both sides drop leading '@' and compare ordinally ignoring case; a null name throws
            // here.
            return items.FindIndex(item => string.Equals(item.Key.TrimStart('@'), name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }

        #endregion
    }
}
