using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dot.StreamObject
{
    /// <summary>
    /// Maps an entity member to a column. Name is the column's name in a row set unless set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        private string _Name;
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string Name { get { return _Name ?? ColumnName; } set { _Name = value; } }
    }

    /// <summary>
    /// Base of entities; Verified is true once the row was read from or saved to the database.
    /// </summary>
    public class EntityObject
    {
        public bool Verified { get; set; }
    }

    /// <summary>
    /// The table and the mapped columns of an entity type; members mapped to another table
    /// (such as VARIABLE) are not columns.
    /// </summary>
    internal class EntityMap
    {
        public string Table;
        public Dictionary<string, PropertyInfo> Columns = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<Type, EntityMap> Maps = new Dictionary<Type, EntityMap>();

        public static EntityMap Of(Type type)
        {
            lock (Maps)
            {
                EntityMap map;
                if (Maps.TryGetValue(type, out map)) return map;
                map = new EntityMap();
                foreach (PropertyInfo property in type.GetProperties())
                {
                    AttributeMapping mapping = property.GetCustomAttributes(typeof(AttributeMapping), true).Cast<AttributeMapping>().FirstOrDefault();
                    if (mapping == null || mapping.TableName == "VARIABLE") continue;
                    if (map.Table == null) map.Table = mapping.TableName;
                    if (mapping.TableName == map.Table) map.Columns[mapping.ColumnName] = property;
                }
                if (map.Table == null) throw new ArgumentException(type.Name + " maps no table");
                Maps[type] = map;
                return map;
            }
        }

        /// <summary>
        /// The mapped column for "COLUMN" or "TABLE.COLUMN"; anything else is refused, so no
        /// name from a request reaches SQL unchecked.
        /// </summary>
        public string Column(string name)
        {
            string column = name.Trim();
            int dot = column.IndexOf('.');
            if (dot >= 0)
            {
                if (!string.Equals(column.Substring(0, dot), Table, StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException("Unknown column " + name);
                column = column.Substring(dot + 1);
            }
            if (!Columns.ContainsKey(column)) throw new ArgumentException("Unknown column " + name);
            return column;
        }
    }
}
