/*
 * Carries one record between the UID02205A form's view and its business object. Each mapped
 * property wraps a private field that starts as an empty string or zero, and an AttributeMapping
 * names its table and column. The public Exceptions list gathers LogisticException items, and the
 * UI treats an empty list as success. DATA_STATUS_CODE starts as "Unproven", and the UI adopts a
 * retrieved entity only once it reads "Verified". PK_DATA derives an encoded key from AR_NO alone,
 * while the workflow, USECURITY and UZ members carry no mapping.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    public class UID02205AE : EntityObject
    {
	    /// <summary>
	    /// String fields start as empty strings, so an unset value reads as "" rather than null
	    /// when compared or concatenated.
	    /// </summary>
	    private string _AR_NO = "";
	    private string _COMP_CODE = "";
	    private string _ODTP_STATUS = "";
	    private string _ODTP_CODE = "";
	    private string _CCY_CODE = "";
	    /// <summary>
	    /// Decimal fields start at zero, so a record never filled in shows zero rates and amounts
	    /// rather than a missing value.
	    /// </summary>
	    private decimal _XCHG_RATE = 0;
	    private string _CUS_CODE = "";
	    private string _BPN_NAME01 = "";
	    private string _IV_NO = "";
	    /// <summary>
	    /// The DateTime fields have no initializer and hold DateTime.MinValue until set, so any
	    /// check for "no date" must compare against that value.
	    /// </summary>
	    private DateTime _IV_DATE;
	    private DateTime _TRANS_DATE;
	    private string _LC_NO = "";
	    /// <summary>
	    /// LC_AMT is typed as string, unlike the decimal amount fields, so any arithmetic on it
	    /// must parse the text first.
	    /// </summary>
	    private string _LC_AMT = "";
	    private DateTime _DUE_DATE;
	    private string _CUS_ORD = "";
	    private string _DN_NO = "";
	    private DateTime _BANK_IN_DATE;
	    private string _AR_ODTP_RMKS = "";
	    private decimal _AR_DR_AMT = 0;
	    private decimal _AR_CR_AMT = 0;
	    private decimal _DIFF_DET_AMT = 0;
       
        //For Field Validation
        public List<LogisticException> Exceptions = new List<LogisticException>();
		
        //For Workflow Tier
        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// The initial "Unproven" means a fresh entity is not "Verified", so OnRetrieve leaves the
        /// view's entity in place unless the business object changes this value.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        private string _ATVT_CODE = "";
        private string _P_DATA = "";
        /// <summary>
        /// Each entity gets its own Wxf instance at construction, so the property returns an object
        /// until the setter replaces it.
        /// </summary>
        private Wxf _Wxf = new Wxf();

        /// <summary>
        /// Each mapping pairs a property with a table and column. Most properties name ARVHDTM;
        /// BPN_NAME01 and the three amounts name "VARIABLE".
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

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "BPN_NAME01")]
        public string BPN_NAME01 { get { return _BPN_NAME01; } set { _BPN_NAME01 = value; } }

        [AttributeMapping(TableName = "ARVHDTM", ColumnName = "IV_NO")]
        public string IV_NO { get { return _IV_NO; } set { _IV_NO = value; } }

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

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "AR_DR_AMT")]
        public decimal AR_DR_AMT { get { return _AR_DR_AMT; } set { _AR_DR_AMT = value; } }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "AR_CR_AMT")]
        public decimal AR_CR_AMT { get { return _AR_CR_AMT; } set { _AR_CR_AMT = value; } }

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "DIFF_DET_AMT")]
        public decimal DIFF_DET_AMT { get { return _DIFF_DET_AMT; } set { _DIFF_DET_AMT = value; } }
    
        /// <summary>
        /// These workflow members have no AttributeMapping, so they travel with the entity but are
        /// not tied to a column.
        /// </summary>
        public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
        public string DATA_ATVT_CODE { get { return _DATA_ATVT_CODE; } set { _DATA_ATVT_CODE = value; } }
        public string ATVT_CODE { get { return _ATVT_CODE; } set { _ATVT_CODE = value; } }
        public string P_DATA { get { return _P_DATA; } set { _P_DATA = value; } }
        public Wxf Wxf { get { return _Wxf; } set { _Wxf = value; } }

        /// <summary>
        /// PK_DATA has no backing field and is rebuilt from the current AR_NO on every read. For
        /// AR_NO "A1", the string "AR_NO=A1" is passed to ZZGeneral.Base64Encoder, using the same
        /// AR_NO= key that the PICKUP branch reads.
        /// </summary>
        public string PK_DATA { get { return ZZGeneral.Base64Encoder("AR_NO=" + AR_NO); } }
        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        private int _USECURITY_RIGHT = 50;
        /// <summary>
        /// The add and change stamps are held as strings, unlike the DateTime record fields, so
        /// nothing here parses or formats them.
        /// </summary>
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";
        public string USECURITY_CODE1 { get { return _USECURITY_CODE1; } set { _USECURITY_CODE1 = value; } }
        public string USECURITY_CODE2 { get { return _USECURITY_CODE2; } set { _USECURITY_CODE2 = value; } }
        public string USECURITY_CODE3 { get { return _USECURITY_CODE3; } set { _USECURITY_CODE3 = value; } }
        public string USECURITY_CODE4 { get { return _USECURITY_CODE4; } set { _USECURITY_CODE4 = value; } }
        public string USECURITY_CODE5 { get { return _USECURITY_CODE5; } set { _USECURITY_CODE5 = value; } }
        public string USECURITY_CODE6 { get { return _USECURITY_CODE6; } set { _USECURITY_CODE6 = value; } }
        public int USECURITY_RIGHT { get { return _USECURITY_RIGHT; } set { _USECURITY_RIGHT = value; } }
        public string UZADD_DATE { get { return _UZADD_DATE; } set { _UZADD_DATE = value; } }
        public string UZADD_USER { get { return _UZADD_USER; } set { _UZADD_USER = value; } }
        public string UZCHG_DATE { get { return _UZCHG_DATE; } set { _UZCHG_DATE = value; } }
        public string UZCHG_USER { get { return _UZCHG_USER; } set { _UZCHG_USER = value; } }
    }
}
