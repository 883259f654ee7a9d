/*
 * Holds one row of table ARVHDTM for StreamContext. Each public property carries an
 * AttributeMapping naming the table and column, and StreamContext reads and writes these
 * properties by reflection through the type's column map. Numbers start at zero, and DateTime
 * fields start at DateTime.MinValue, which StreamContext writes as NULL. A NULL read from the
 * database leaves a field at its initial value. The primary key is not declared here;
 * StreamContext reads it from the database catalog.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// An accounts-receivable voucher header. One row of ARVHDTM; string members start as "".
    /// </summary>
    public class ARVHDTMEntity : EntityObject
    {
        private string _AR_NO = "";
        private string _COMP_CODE = "";
        private string _ODTP_STATUS = "";
        private string _ODTP_CODE = "";
        private string _CCY_CODE = "";
        /// <summary>
        /// Filled through Convert.ChangeType, so the column value must convert to decimal; stays 0
        /// when the column is NULL.
        /// </summary>
        private decimal _XCHG_RATE = 0;
        private string _CUS_CODE = "";
        private string _IV_NO = "";
        /// <summary>
        /// DateTime is not nullable, so an unset or NULL date is MinValue, and a save writes it
        /// back as NULL.
        /// </summary>
        private DateTime _IV_DATE;
        private DateTime _TRANS_DATE;
        private string _LC_NO = "";
        /// <summary>
        /// Held as text, unlike XCHG_RATE; Fill converts whatever the column returns to string.
        /// </summary>
        private string _LC_AMT = "";
        private DateTime _DUE_DATE;
        private string _CUS_ORD = "";
        private string _DN_NO = "";
        private DateTime _BANK_IN_DATE;
        private string _AR_ODTP_RMKS = "";
        /// <summary>
        /// Nothing in this class sets these values; unless a caller fills them before SaveChanges
        /// they stay MinValue and empty, and the date is stored as NULL.
        /// </summary>
        private DateTime _ZADD_DATE;
        private string _ZADD_USER = "";
        private DateTime _ZCHG_DATE;
        private string _ZCHG_USER = "";
        /// <summary>
        /// Six security code columns; because they default to empty rather than null, a save writes
        /// empty text, never NULL.
        /// </summary>
        private string _ZSECURITY_CODE1 = "";
        private string _ZSECURITY_CODE2 = "";
        private string _ZSECURITY_CODE3 = "";
        private string _ZSECURITY_CODE4 = "";
        private string _ZSECURITY_CODE5 = "";
        private string _ZSECURITY_CODE6 = "";
        /// <summary>
        /// Starts at 0, so a save without a value stores 0, not NULL; the column must convert to
        /// int when read.
        /// </summary>
        private int _ZSECURITY_RIGHT = 0;

        /// <summary>
        /// TableName repeats on every property. Fill matches reader column names against the map's
        /// keys, so a ColumnName that differs from the database column leaves the property unfilled
        /// on read.
        /// </summary>
        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "AR_NO")]
        public string AR_NO { get { return _AR_NO; } set { _AR_NO = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE { get { return _COMP_CODE; } set { _COMP_CODE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ODTP_STATUS")]
        public string ODTP_STATUS { get { return _ODTP_STATUS; } set { _ODTP_STATUS = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ODTP_CODE")]
        public string ODTP_CODE { get { return _ODTP_CODE; } set { _ODTP_CODE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "CCY_CODE")]
        public string CCY_CODE { get { return _CCY_CODE; } set { _CCY_CODE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "XCHG_RATE")]
        public decimal XCHG_RATE { get { return _XCHG_RATE; } set { _XCHG_RATE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "CUS_CODE")]
        public string CUS_CODE { get { return _CUS_CODE; } set { _CUS_CODE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "IV_NO")]
        public string IV_NO { get { return _IV_NO; } set { _IV_NO = value; } }

        /// <summary>
        /// A NULL IV_DATE reads back as MinValue, the same as a date that was never set.
        /// </summary>
        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "IV_DATE")]
        public DateTime IV_DATE { get { return _IV_DATE; } set { _IV_DATE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE { get { return _TRANS_DATE; } set { _TRANS_DATE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "LC_NO")]
        public string LC_NO { get { return _LC_NO; } set { _LC_NO = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "LC_AMT")]
        public string LC_AMT { get { return _LC_AMT; } set { _LC_AMT = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "DUE_DATE")]
        public DateTime DUE_DATE { get { return _DUE_DATE; } set { _DUE_DATE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "CUS_ORD")]
        public string CUS_ORD { get { return _CUS_ORD; } set { _CUS_ORD = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "DN_NO")]
        public string DN_NO { get { return _DN_NO; } set { _DN_NO = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "BANK_IN_DATE")]
        public DateTime BANK_IN_DATE { get { return _BANK_IN_DATE; } set { _BANK_IN_DATE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "AR_ODTP_RMKS")]
        public string AR_ODTP_RMKS { get { return _AR_ODTP_RMKS; } set { _AR_ODTP_RMKS = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE { get { return _ZADD_DATE; } set { _ZADD_DATE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZADD_USER")]
        public string ZADD_USER { get { return _ZADD_USER; } set { _ZADD_USER = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE { get { return _ZCHG_DATE; } set { _ZCHG_DATE = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER { get { return _ZCHG_USER; } set { _ZCHG_USER = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 { get { return _ZSECURITY_CODE1; } set { _ZSECURITY_CODE1 = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 { get { return _ZSECURITY_CODE2; } set { _ZSECURITY_CODE2 = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 { get { return _ZSECURITY_CODE3; } set { _ZSECURITY_CODE3 = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 { get { return _ZSECURITY_CODE4; } set { _ZSECURITY_CODE4 = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 { get { return _ZSECURITY_CODE5; } set { _ZSECURITY_CODE5 = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 { get { return _ZSECURITY_CODE6; } set { _ZSECURITY_CODE6 = value; } }

        /// <summary>
        /// The only int member; NULL in the column leaves it at 0.
        /// </summary>
        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT { get { return _ZSECURITY_RIGHT; } set { _ZSECURITY_RIGHT = value; } }
    }
}
