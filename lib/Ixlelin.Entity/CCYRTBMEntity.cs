using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// A currency with its exchange rate. One row of CCYRTBM; string members start as "".
    /// </summary>
    public class CCYRTBMEntity : EntityObject
    {
        private string _CCY_CODE = "";
        private decimal _XCHG_RATE = 0;

        [AttributeMapping(TableName = "CCYRTBM", ColumnName = "CCY_CODE")]
        public string CCY_CODE { get { return _CCY_CODE; } set { _CCY_CODE = value; } }

        [AttributeMapping(TableName = "CCYRTBM", ColumnName = "XCHG_RATE")]
        public decimal XCHG_RATE { get { return _XCHG_RATE; } set { _XCHG_RATE = value; } }
    }
}
