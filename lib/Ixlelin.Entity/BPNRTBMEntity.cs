using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// A business partner: customers are kept here. One row of BPNRTBM; string members start as "".
    /// </summary>
    public class BPNRTBMEntity : EntityObject
    {
        private string _BPN_CODE = "";
        private string _BPN_NAME01 = "";

        [AttributeMapping(TableName = "BPNRTBM", ColumnName = "BPN_CODE")]
        public string BPN_CODE { get { return _BPN_CODE; } set { _BPN_CODE = value; } }

        [AttributeMapping(TableName = "BPNRTBM", ColumnName = "BPN_NAME01")]
        public string BPN_NAME01 { get { return _BPN_NAME01; } set { _BPN_NAME01 = value; } }
    }
}
