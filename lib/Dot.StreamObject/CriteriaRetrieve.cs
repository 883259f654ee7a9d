using System;
using System.Collections.Generic;
using System.Linq;

namespace Dot.StreamObject
{
    /// <summary>
    /// What to read: the entity type, its conditions, the order and the row limit (0 = none).
    /// </summary>
    public class CriteriaRetrieve
    {
        internal readonly EntityMap Map;
        internal readonly Type EntityType;
        private readonly List<Condition> _Conditions = new List<Condition>();
        private readonly List<string> _OrderBy = new List<string>();

        public CriteriaRetrieve(Type entityType)
        {
            EntityType = entityType;
            Map = EntityMap.Of(entityType);
        }

        public int Top { get; set; }

        public Condition NewCondition()
        {
            Condition condition = new Condition(Map);
            _Conditions.Add(condition);
            return condition;
        }

        public void OrderBy(string column, bool asc)
        {
            _OrderBy.Add(Map.Column(column) + (asc ? " ASC" : " DESC"));
        }

        internal string Sql(List<object> parameters)
        {
            string sql = "SELECT " + string.Join(", ", Map.Columns.Keys) + " FROM " + Map.Table;
            List<string> where = _Conditions.Select(c => c.Sql(parameters)).Where(s => s != "").ToList();
            if (where.Count > 0) sql += " WHERE " + string.Join(" AND ", where);
            if (_OrderBy.Count > 0) sql += " ORDER BY " + string.Join(", ", _OrderBy);
            if (Top > 0) sql += " LIMIT " + Top;
            return sql;
        }
    }

    /// <summary>
    /// Terms AND-ed together; the child conditions of one parent are OR-ed as one group that is
    /// AND-ed to the parent, and a child with no terms adds nothing.
    /// </summary>
    public class Condition
    {
        private readonly EntityMap _Map;
        private readonly List<Func<List<object>, string>> _Terms = new List<Func<List<object>, string>>();
        private readonly List<Condition> _Children = new List<Condition>();

        internal Condition(EntityMap map)
        {
            _Map = map;
        }

        public void Equals(string column, object value) { Compare(column, "=", value); }

        public void GreaterThan(string column, object value) { Compare(column, ">", value); }

        public void LessThan(string column, object value) { Compare(column, "<", value); }

        /// <summary>
        /// The column's text starts with data, case-insensitively; an empty column adds nothing.
        /// </summary>
        public void Expression(string column, string data)
        {
            if (string.IsNullOrWhiteSpace(column)) return;
            string name = _Map.Column(column);
            _Terms.Add(p => "starts_with(lower(CAST(" + name + " AS text)), lower(" + Parameter(p, data ?? "") + "))");
        }

        public Condition NewCondition()
        {
            Condition child = new Condition(_Map);
            _Children.Add(child);
            return child;
        }

        private void Compare(string column, string op, object value)
        {
            string name = _Map.Column(column);
            _Terms.Add(p => name + " " + op + " " + Parameter(p, value));
        }

        /// <summary>
        /// Adds a value to the command's parameters and gives its placeholder (@p0, @p1, ...).
        /// </summary>
        internal static string Parameter(List<object> parameters, object value)
        {
            parameters.Add(value);
            return "@p" + (parameters.Count - 1);
        }

        internal string Sql(List<object> parameters)
        {
            List<string> parts = _Terms.Select(t => t(parameters)).ToList();
            List<string> group = _Children.Select(c => c.Sql(parameters)).Where(s => s != "").ToList();
            if (group.Count > 0) parts.Add("(" + string.Join(" OR ", group) + ")");
            return parts.Count == 0 ? "" : "(" + string.Join(" AND ", parts) + ")";
        }
    }
}
