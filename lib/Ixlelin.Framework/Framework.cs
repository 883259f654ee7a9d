using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>
    /// A name/value bag (names case-insensitive); a missing name reads as "", 0 or false.
    /// </summary>
    public class VContexts
    {
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string name]
        {
            get { return getValue(name); }
            set { _Values[name] = value ?? ""; }
        }

        public int Count { get { return _Values.Count; } }

        public string getValue(string name)
        {
            string value;
            return _Values.TryGetValue(name, out value) ? value : "";
        }

        public int getInteger(string name)
        {
            int value;
            return int.TryParse(getValue(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public bool getBoolean(string name)
        {
            return IsTrue(getValue(name));
        }

        internal static bool IsTrue(string text)
        {
            return new[] { "Y", "YES", "TRUE", "1" }.Contains((text ?? "").Trim().ToUpperInvariant());
        }

        /// <summary>
        /// The bag as URL-encoded text, the form that WebPanels and the page carry it in.
        /// </summary>
        public string Serialize()
        {
            return string.Join("&", _Values.Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
        }

        public static VContexts Parse(string text)
        {
            VContexts contexts = new VContexts();
            NameValueCollection values = HttpUtility.ParseQueryString(text ?? "");
            foreach (string name in values.AllKeys.Where(k => k != null)) contexts[name] = values[name];
            return contexts;
        }
    }

    /// <summary>
    /// What a request asks of a model: the event and its code, the status shown, the sender,
    /// the page size (Top) and named data.
    /// </summary>
    public class XEventArgs
    {
        public string UDEF_CODE = "";
        public string Events = "";
        public string STATUS_CODE = "";
        public string Sender = "";
        public int Top = 15;
        public VContexts Data = new VContexts();
    }

    /// <summary>
    /// Reads the rows of a query into name/value bags; every value travels as a parameter
    /// (@p0, @p1, ...).
    /// </summary>
    internal static class ZZRows
    {
        public static List<VContexts> Read(StreamContext trans, string sql, params object[] values)
        {
            QueryRows rows = new QueryRows(trans);
            rows.CommandText = sql;
            for (int i = 0; i < values.Length; i++) rows.Parameters["p" + i] = values[i];
            rows.Open();
            List<VContexts> result = new List<VContexts>();
            while (!rows.EOF)
            {
                VContexts row = new VContexts();
                for (int i = 0; i < rows.Columns.Length; i++) row[rows.Columns[i]] = Convert.ToString(rows[i], CultureInfo.InvariantCulture);
                result.Add(row);
                rows.MoveNext();
            }
            rows.Close();
            return result;
        }
    }

    /// <summary>
    /// A YES/NO setting of ZZSETTING.
    /// </summary>
    public class ZZSetting
    {
        public string ZZLOGON_ID { get; set; }
        public StreamContext Trans { get; set; }

        public bool getBoolean(string code, string defaultValue)
        {
            List<VContexts> rows = ZZRows.Read(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", code);
            string value = rows.Count > 0 ? rows[0].getValue("SETTING_VALUE") : defaultValue;
            return string.Equals(value.Trim(), "YES", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Status rules: an activity is allowed in a status when ZZSTATUSCHECK holds that row for
    /// the rule. When refused, Caption is the message key (the rule's code).
    /// </summary>
    public class ZZStatusCheck
    {
        public StreamContext Trans { get; set; }
        public string Caption { get; private set; } = "";

        public bool Validate(string ruleCode, string statusCode, string activityCode)
        {
            bool allowed = ZZRows.Read(Trans, "SELECT 1 FROM ZZSTATUSCHECK WHERE RULE_CODE = @p0 AND STATUS_CODE = @p1 AND ATVT_CODE = @p2",
                ruleCode, statusCode ?? "", activityCode ?? "").Count > 0;
            Caption = allowed ? "" : ruleCode;
            return allowed;
        }
    }

    /// <summary>
    /// Loads a stored query of ZZUSQL into a ZZQLite.
    /// </summary>
    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; private set; }

        public void Process(string usqlCode)
        {
            List<VContexts> rows = ZZRows.Read(Trans, "SELECT SQL_TEXT FROM ZZUSQL WHERE USQL_CODE = @p0", usqlCode);
            if (rows.Count == 0) throw new ArgumentException("No stored query " + usqlCode);
            oZZQLite = new ZZQLite(Trans, rows[0].getValue("SQL_TEXT"));
            oZZQLite.Restrict = Restrict;
        }
    }

    /// <summary>
    /// A stored query with extra WHERE clauses: each clause keeps the rows whose column text
    /// starts with the value (case-insensitive). Columns are checked against the query's tables
    /// in the catalog; an unknown column or an empty value adds nothing. Values go to Parameters.
    /// </summary>
    public class ZZQLite
    {
        private readonly StreamContext _Trans;
        private readonly string _Sql;
        private readonly List<string> _Where = new List<string>();
        private HashSet<string> _Columns;

        public ZZQLite(StreamContext trans, string sql)
        {
            _Trans = trans;
            _Sql = sql.Trim();
            Match select = Regex.Match(_Sql, @"^SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            foreach (string item in select.Groups[1].Value.Split(','))
            {
                string[] parts = item.Trim().Split('.');
                AttributeMappings.Add(parts.Length == 2
                    ? new AttributeMapping { TableName = parts[0], ColumnName = parts[1] }
                    : new AttributeMapping { TableName = "", ColumnName = parts[0] });
            }
        }

        public int Restrict { get; set; }
        public string SQLStatement { get; private set; } = "";
        public List<AttributeMapping> AttributeMappings { get; } = new List<AttributeMapping>();
        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

        /// <summary>
        /// kind "" filters one column; "ZZLOOKUP_ANY_COLUMN" takes a ';' list of columns, OR-ed.
        /// </summary>
        public void AddXWhereClause(string kind, string columns, string value)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(columns)) return;
            IEnumerable<string> names = kind == "ZZLOOKUP_ANY_COLUMN" ? columns.Split(';') : new[] { columns };
            string parameter = "w" + Parameters.Count;
            List<string> terms = names.Select(KnownColumn).Where(c => c != null)
                .Select(c => "starts_with(lower(CAST(" + c + " AS text)), lower(@" + parameter + "))").ToList();
            if (terms.Count == 0) return;
            Parameters[parameter] = value;
            _Where.Add("(" + string.Join(" OR ", terms) + ")");
        }

        public void Make()
        {
            string head = _Sql, tail = "";
            int order = _Sql.LastIndexOf(" ORDER BY ", StringComparison.OrdinalIgnoreCase);
            if (order >= 0)
            {
                head = _Sql.Substring(0, order);
                tail = _Sql.Substring(order);
            }
            if (_Where.Count > 0)
            {
                head += (Regex.IsMatch(head, @"\sWHERE\s", RegexOptions.IgnoreCase) ? " AND " : " WHERE ") + string.Join(" AND ", _Where);
            }
            SQLStatement = head + tail + (Restrict > 0 ? " LIMIT " + Restrict : "");
        }

        private string KnownColumn(string name)
        {
            string[] parts = (name ?? "").Trim().Split('.');
            if (parts[0] == "" || parts.Length > 2) return null;
            string table = parts.Length == 2 ? parts[0] : AttributeMappings[0].TableName;
            string column = parts[parts.Length - 1];
            if (_Columns == null)
            {
                // The catalog's columns of the query's tables, read once for all the clauses.
                string[] tables = AttributeMappings.Select(m => m.TableName.ToLowerInvariant()).Distinct().ToArray();
                _Columns = new HashSet<string>(ZZRows.Read(_Trans, "SELECT table_name || '.' || column_name AS name FROM information_schema.columns " +
                    "WHERE table_schema = current_schema() AND table_name = ANY(@p0)", (object)tables).Select(r => r.getValue("name")));
            }
            return _Columns.Contains((table + "." + column).ToLowerInvariant()) ? table + "." + column : null;
        }
    }

    /// <summary>
    /// What the catalog says of a column: PK_COLUMN_BIT is true for a primary-key column.
    /// </summary>
    public class ZZCOLUMN
    {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; private set; }

        public void getDefault(string tableName, string columnName)
        {
            PK_COLUMN_BIT = Trans.KeyColumns(tableName).Contains(columnName, StringComparer.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Labels of ZZCAPTION: the screen's own, then the shared ones (UID_CODE ''), then the id itself.
    /// </summary>
    public class ZZCaptions
    {
        private readonly Dictionary<string, string> _Captions = new Dictionary<string, string>();
        public string DbName { get; set; }

        public void LoadCaption()
        {
            _Captions.Clear();
            foreach (VContexts row in ZZRows.Read(new StreamContext(DbName), "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
            {
                _Captions[row.getValue("UID_CODE") + "|" + row.getValue("LABEL_ID")] = row.getValue("CAPTION");
            }
        }

        public string Caption(string uidCode, string labelId)
        {
            string caption;
            if (_Captions.TryGetValue(uidCode + "|" + labelId, out caption)) return caption;
            return _Captions.TryGetValue("|" + labelId, out caption) ? caption : labelId;
        }

        public string Caption(string labelId) { return Caption("", labelId); }
    }

    /// <summary>
    /// The signed-in sessions of ZZLIVEBLOCK; an unknown block has empty values.
    /// </summary>
    public class XLiveManagement
    {
        private static readonly XLiveManagement Instance = new XLiveManagement();
        public static XLiveManagement getInstance() { return Instance; }
        public string DbName { get; set; }

        public VContexts this[string liveBlock]
        {
            get
            {
                if (string.IsNullOrEmpty(liveBlock)) return new VContexts();
                List<VContexts> rows = ZZRows.Read(new StreamContext(DbName), "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", liveBlock);
                return rows.Count > 0 ? rows[0] : new VContexts();
            }
        }
    }

    /// <summary>
    /// The custom fields of a screen (ZZCDF), in ORDINAL order.
    /// </summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = ZZRows.Read(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL, CDF_CODE", UID_CODE);
        }
    }

    /// <summary>
    /// Fields of a screen switched on or off from the database (ZZDEPEND: FIELD_NAME, STATUS_CODE).
    /// </summary>
    public class XDepend
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; private set; } = new List<VContexts>();

        public void Process()
        {
            Depends = ZZRows.Read(Trans, "SELECT FIELD_NAME, STATUS_CODE FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
        }
    }

    public class XOption
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
    }

    /// <summary>
    /// The buttons of the ';'-separated BTNS_CODE lists, of BTN_CLASS_CODE when set, whose
    /// DATA_STATUS_CODE is empty or the record's, in ORDINAL order.
    /// </summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string BTN_CLASS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> BTNS { get; private set; } = new List<VContexts>();

        public void Process()
        {
            string[] codes = (BTNS_CODE ?? "").Split(';').Where(c => c != "").ToArray();
            BTNS = ZZRows.Read(Trans, "SELECT * FROM ZZBTNS WHERE BTNS_CODE = ANY(@p0) AND (@p1 = '' OR BTN_CLASS_CODE = @p1) " +
                "AND (DATA_STATUS_CODE = '' OR DATA_STATUS_CODE = @p2) ORDER BY ORDINAL, BTN_CODE", codes, BTN_CLASS_CODE ?? "", DATA_STATUS_CODE ?? "");
        }
    }
}
