using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// An order (voucher) type. One row of ZUODTPTM; string members start as "".
    /// </summary>
    public class ZUODTPTMEntity : EntityObject
    {
        private string _ODTP_CODE = "";

        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CODE")]
        public string ODTP_CODE { get { return _ODTP_CODE; } set { _ODTP_CODE = value; } }
    }
}
