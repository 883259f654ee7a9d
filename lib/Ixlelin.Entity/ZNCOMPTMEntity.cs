/*
 * Maps table ZNCOMPTM for StreamContext with one string property per column, each tagged with its
 * table and column name. A NULL read from the database leaves a value empty, and a save writes
 * empty text, never NULL.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// A company; its security columns carry the data rights on companies. One row of ZNCOMPTM; string members start as "".
    /// </summary>
    public class ZNCOMPTMEntity : EntityObject
    {
        private string _COMP_CODE = "";
        private string _ZSECURITY_CODE1 = "";
        private string _ZSECURITY_CODE2 = "";
        private string _ZSECURITY_CODE3 = "";
        private string _ZSECURITY_CODE4 = "";
        private string _ZSECURITY_CODE5 = "";
        private string _ZSECURITY_CODE6 = "";

        /// <summary>
        /// The key is not marked here. StreamContext finds it in the database catalog, so the table
        /// needs a primary key for retrieve by key, update and delete.
        /// </summary>
        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE { get { return _COMP_CODE; } set { _COMP_CODE = value; } }

        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 { get { return _ZSECURITY_CODE1; } set { _ZSECURITY_CODE1 = value; } }

        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 { get { return _ZSECURITY_CODE2; } set { _ZSECURITY_CODE2 = value; } }

        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 { get { return _ZSECURITY_CODE3; } set { _ZSECURITY_CODE3 = value; } }

        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 { get { return _ZSECURITY_CODE4; } set { _ZSECURITY_CODE4 = value; } }

        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 { get { return _ZSECURITY_CODE5; } set { _ZSECURITY_CODE5 = value; } }

        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 { get { return _ZSECURITY_CODE6; } set { _ZSECURITY_CODE6 = value; } }
    }
}
