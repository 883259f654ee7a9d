using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Base of the business models: the request's transaction and who is signed in.
    /// </summary>
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string ZZLOGON_ID { get; set; }
    }

    /// <summary>
    /// The screen's defaults of ZZDEFAULT: a default fills an empty value only.
    /// </summary>
    public class ZZDefault : BLogic
    {
        private Dictionary<string, string> _Defaults;
        private readonly XConvert _Convert = new XConvert();
        public string UID_CODE { get; set; }

        public string getDefault(string column, string current)
        {
            return Ixlelin.Framework.Util.Util.IsNullOrEmpty(current) ? Find(column) ?? current : current;
        }

        public decimal getDefault(string column, decimal current)
        {
            string value = Ixlelin.Framework.Util.Util.IsNullOrEmpty(current) ? Find(column) : null;
            return value == null ? current : _Convert.ToDecimal(value);
        }

        public DateTime getDefault(string column, DateTime current)
        {
            string value = Ixlelin.Framework.Util.Util.IsNullOrEmpty(current) ? Find(column) : null;
            return value == null ? current : _Convert.ToDateTime(value);
        }

        private string Find(string column)
        {
            if (_Defaults == null)
            {
                _Defaults = ZZRows.Read(Trans, "SELECT COLUMN_NAME, DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0", UID_CODE)
                    .ToDictionary(r => r.getValue("COLUMN_NAME"), r => r.getValue("DEFAULT_VALUE"), StringComparer.OrdinalIgnoreCase);
            }
            string value;
            return _Defaults.TryGetValue(column, out value) ? value : null;
        }
    }

    /// <summary>
    /// Rights on a screen: a right is granted when ZZDOCSRIGHT holds it for the user.
    /// </summary>
    public class ZZDocsPermission : BLogic
    {
        public bool AccessRight(string uidCode, string logonId, string rightCode)
        {
            return ZZRows.Read(Trans, "SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
                uidCode ?? "", logonId ?? "", rightCode ?? "").Count > 0;
        }
    }

    /// <summary>
    /// A user's data rights on TABLE_NAME (ZZDATAAUTH). Rows are kept when their ZSECURITY_CODEn
    /// equal the user's non-empty codes; to change or delete, their ZSECURITY_RIGHT must not be
    /// above the user's. A user with no row for the table is not restricted.
    /// </summary>
    public class ZZDataPermission : BLogic
    {
        private string _LoadedTable;
        private bool _HasAuth;
        public string TABLE_NAME { get; set; }
        public VContexts ACCESS_AUTH { get; private set; } = new VContexts();

        public void DataAccessRight()
        {
            List<VContexts> rows = ZZRows.Read(Trans, "SELECT * FROM ZZDATAAUTH WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID ?? "", TABLE_NAME ?? "");
            _HasAuth = rows.Count > 0;
            ACCESS_AUTH = _HasAuth ? rows[0] : new VContexts();
            _LoadedTable = TABLE_NAME;
        }

        public void AccessCondition(Condition condition)
        {
            if (_LoadedTable != TABLE_NAME) DataAccessRight();
            if (!_HasAuth) return;
            for (int i = 1; i <= 6; i++)
            {
                string code = ACCESS_AUTH.getValue("SECURITY_CODE" + i);
                if (code != "") condition.Equals("ZSECURITY_CODE" + i, code);
            }
        }

        public void UpdateCondition(Condition condition)
        {
            AccessCondition(condition);
            if (_HasAuth) condition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
        }

        public void DeleteCondition(Condition condition) { UpdateCondition(condition); }
    }

    /// <summary>
    /// Numbering: the next number for COMP_CODE/ODTP_CODE/ODTP_CLASS_CODE, counted in ZZHDKEY
    /// inside the caller's transaction; ORD_NO is ODTP_CODE and six digits.
    /// </summary>
    public class ZZHDKeyLib : BLogic
    {
        public string COMP_CODE { get; set; }
        public string ODTP_CODE { get; set; }
        public string ODTP_CLASS_CODE { get; set; }
        public string ORD_NO { get; private set; } = "";

        public void Process()
        {
            List<VContexts> rows = ZZRows.Read(Trans, "UPDATE ZZHDKEY SET LAST_NO = LAST_NO + 1 WHERE COMP_CODE = @p0 AND ODTP_CODE = @p1 AND ODTP_CLASS_CODE = @p2 RETURNING LAST_NO",
                COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE);
            if (rows.Count == 0)
            {
                rows = ZZRows.Read(Trans, "INSERT INTO ZZHDKEY (COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE, LAST_NO) VALUES (@p0, @p1, @p2, 1) RETURNING LAST_NO",
                    COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE);
            }
            ORD_NO = ODTP_CODE + rows[0].getInteger("LAST_NO").ToString("D6", CultureInfo.InvariantCulture);
        }
    }
}
