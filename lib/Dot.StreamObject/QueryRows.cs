using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace Dot.StreamObject
{
    /// <summary>
    /// A forward cursor over a query. Open reads the rows into memory and closes the reader at
    /// once, so another query can run on the same context inside the loop. Values travel in
    /// Parameters (name without '@' -> value); Top limits the rows read (0 = all).
    /// </summary>
    public class QueryRows
    {
        private readonly StreamContext _Trans;
        private readonly List<object[]> _Rows = new List<object[]>();
        private int _Position;

        public QueryRows(StreamContext trans)
        {
            _Trans = trans;
        }

        public string CommandText { get; set; }
        public int Top { get; set; }
        public Dictionary<string, object> Parameters { get; set; } = new Dictionary<string, object>();
        public string[] Columns { get; private set; } = new string[0];

        public void Open()
        {
            _Rows.Clear();
            _Position = 0;
            _Trans.ExecuteNamed(CommandText, Parameters, command =>
            {
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    Columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                    while ((Top <= 0 || _Rows.Count < Top) && reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        _Rows.Add(row.Select(v => v is DBNull ? null : v).ToArray());
                    }
                }
            });
        }

        public bool EOF { get { return _Position >= _Rows.Count; } }

        public void MoveNext() { _Position++; }

        public object this[int index] { get { return _Rows[_Position][index]; } }

        public decimal getDecimal(string name)
        {
            int index = Array.FindIndex(Columns, c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0) throw new ArgumentException("No column " + name);
            object value = this[index];
            return value == null ? 0 : Convert.ToDecimal(value);
        }

        public void Close()
        {
            _Rows.Clear();
            _Position = 0;
        }
    }

    /// <summary>
    /// A row set: declared columns, then rows added with AddNew, filled by name and kept by Update.
    /// </summary>
    public class Wxf
    {
        private Dictionary<string, object> _Current;
        private string _PK_DATA = "";

        public List<AttributeMapping> Columns { get; } = new List<AttributeMapping>();
        public List<WxfRow> Rows { get; } = new List<WxfRow>();

        public void XDeclareStart()
        {
            Columns.Clear();
            Rows.Clear();
        }

        public void XDeclare(AttributeMapping mapping) { Columns.Add(mapping); }

        public void XDeclareFinal() { }

        public void AddNew()
        {
            _Current = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            _PK_DATA = "";
        }

        public object this[string name] { set { _Current[name] = value; } }

        public string PK_DATA { get { return _PK_DATA; } set { _PK_DATA = value; } }

        public void Update()
        {
            Rows.Add(new WxfRow { Values = _Current, PK_DATA = _PK_DATA });
        }
    }

    public class WxfRow
    {
        public Dictionary<string, object> Values;
        public string PK_DATA;
    }

    /// <summary>
    /// Trace lines to standard error. Debug lines are written only while IXLELIN_DEBUG_LOG is true.
    /// </summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string file, string text)
        {
            if (IXLELIN_DEBUG_LOG) Write("DEBUG", file, text);
        }

        public static void Error(string file, object error)
        {
            Write("ERROR", file, Convert.ToString(error));
        }

        private static void Write(string level, string file, string text)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + file + ": " + text);
        }
    }
}
