// Stand-in for the Jet OLEDB text driver (Microsoft.Jet.OLEDB.4.0 with "text" extended properties),
// a Windows component that is not on this host. It serves the one use the project has:
// "SELECT * FROM [file]" on a comma-separated file in the folder named by Data Source, filled into
// a DataTable. With HDR=No every line is a row and the columns are named F1, F2, ... as the driver
// names them; with HDR=Yes the first line gives the column names. Compiled into BelriRo.Utils,
// where it takes the place of System.Data's OleDb classes (warning CS0436).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal sealed class OleDbConnection : IDisposable
    {
        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        /// <summary>Folder given by Data Source.</summary>
        internal string DataSource => Property(ConnectionString, "Data Source");

        /// <summary>HDR setting inside Extended Properties; the driver's default is Yes.</summary>
        internal bool HasHeader
        {
            get
            {
                var hdr = Property(Property(ConnectionString, "Extended Properties").Trim('"'), "HDR");
                return !string.Equals(hdr, "No", StringComparison.OrdinalIgnoreCase);
            }
        }

        public void Dispose()
        {
        }

        private static string Property(string text, string key)
        {
            foreach (Match m in Regex.Matches(text ?? string.Empty, "([^;=]+)=(\"[^\"]*\"|[^;]*)"))
            {
                if (string.Equals(m.Groups[1].Value.Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return m.Groups[2].Value.Trim();
                }
            }

            return string.Empty;
        }
    }

    internal sealed class OleDbDataAdapter : IDisposable
    {
        private readonly string _selectCommandText;
        private readonly OleDbConnection _connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            _selectCommandText = selectCommandText;
            _connection = connection;
        }

        /// <summary>
        /// Reads the whole file into the table and returns the number of rows added.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            var m = Regex.Match(_selectCommandText, @"^\s*SELECT\s+\*\s+FROM\s+\[?([^\]]+?)\]?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new OleDbStandInException("Only SELECT * FROM [file] is supported: " + _selectCommandText);
            }

            var path = Path.Combine(_connection.DataSource, m.Groups[1].Value);
            if (!File.Exists(path))
            {
                throw new OleDbStandInException("The Microsoft Jet database engine could not find the object '" + m.Groups[1].Value + "'.");
            }

            var rows = new List<List<string>>();
            foreach (var line in File.ReadAllLines(path, Encoding.Default))
            {
                if (line.Length > 0)
                {
                    rows.Add(SplitCsvLine(line));
                }
            }

            var start = 0;
            if (_connection.HasHeader && rows.Count > 0)
            {
                for (var i = 0; i < rows[0].Count; i++)
                {
                    AddColumn(dataTable, rows[0][i]);
                }

                start = 1;
            }

            for (var r = start; r < rows.Count; r++)
            {
                while (dataTable.Columns.Count < rows[r].Count)
                {
                    AddColumn(dataTable, "F" + (dataTable.Columns.Count + 1));
                }

                var row = dataTable.NewRow();
                for (var i = 0; i < rows[r].Count; i++)
                {
                    row[i] = rows[r][i].Length == 0 ? (object)DBNull.Value : rows[r][i];
                }

                dataTable.Rows.Add(row);
            }

            return rows.Count - start;
        }

        public void Dispose()
        {
        }

        private static void AddColumn(DataTable table, string name)
        {
            if (!table.Columns.Contains(name))
            {
                table.Columns.Add(name, typeof(string));
            }
        }

        /// <summary>
        /// Splits one line at commas outside double quotes; "" inside quotes is one quote.
        /// </summary>
        internal static List<string> SplitCsvLine(string line)
        {
            var fields = new List<string>();
            var sb = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        sb.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(sb.ToString());
                    sb.Clear();
                }
                else
                {
                    sb.Append(c);
                }
            }

            fields.Add(sb.ToString());
            return fields;
        }
    }

    internal sealed class OleDbStandInException : Exception
    {
        public OleDbStandInException(string message)
            : base(message)
        {
        }
    }
}
