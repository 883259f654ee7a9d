/*
 * Maps entity objects to PostgreSQL rows. Each operation builds its SQL text from the entity's
 * EntityMap (table name and column-to-property map) and passes the values as positional parameters
 * to Execute, which picks the connection and transaction according to Writeable. Reads end in
 * Fill, which copies columns into properties and sets Verified. SaveChanges uses Verified to
 * choose between UPDATE and INSERT, and DeleteEntity clears it. WHERE clauses use the key columns
 * that KeyColumns reads from the catalog and caches for all contexts. On a writeable context the
 * caller must end with Commit or RollBack and then Close, or the connection stays open.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Npgsql;

namespace Dot.StreamObject
{
    /// <summary>
    /// A unit of work on the database named by a connection string of the config file.
    /// Writeable: one connection and transaction for the whole request, until Commit, RollBack
    /// or Close; after Commit the next call opens a new transaction. Not writeable: a short
    /// connection per call, so a context that is never closed holds nothing open.
    /// </summary>
    public class StreamContext
    {
        /// <summary>
        /// Shared by every context and never cleared: the key columns found once per table by
        /// KeyColumns. Lookup ignores case, so arvhdtm and ARVHDTM share an entry, and a table with
        /// no primary key is stored as an empty array.
        /// </summary>
        private static readonly Dictionary<string, string[]> PrimaryKeys = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly string _ConnectionString;
        /// <summary>
        /// Held only while Writeable: opened by the first ExecuteNamed call and disposed by Close.
        /// </summary>
        private NpgsqlConnection _Connection;
        /// <summary>
        /// Begun lazily by ExecuteNamed on a writeable context; Commit and RollBack set it back to
        /// null, so the next call begins a new transaction on the same connection.
        /// </summary>
        private NpgsqlTransaction _Transaction;

        public StreamContext(string dbName)
        {
            // A null name is looked up as the empty string; a name with no entry throws here at
            // construction, before any connection is tried.
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[dbName ?? ""];
            if (settings == null) throw new ConfigurationErrorsException("No connection string named '" + dbName + "'");
            _ConnectionString = settings.ConnectionString;
        }

        /// <summary>
        /// Read on every call, not fixed at construction: ExecuteNamed keeps its connection and
        /// transaction only while this is true.
        /// </summary>
        public bool Writeable { get; set; }

        public void Commit()
        {
            // Does nothing when no transaction is open (nothing run yet, or not writeable); the
            // connection stays open for further work.
            if (_Transaction != null) _Transaction.Commit();
            _Transaction = null;
        }

        public void RollBack()
        {
            if (_Transaction != null) _Transaction.Rollback();
            _Transaction = null;
        }

        /// <summary>
        /// Ends the context; what was not committed is rolled back.
        /// </summary>
        public void Close()
        {
            try
            {
                // Rolls back first so uncommitted work is undone; the finally still disposes the
                // connection if the rollback throws.
                RollBack();
            }
            finally
            {
                if (_Connection != null) _Connection.Dispose();
                // Clearing the field lets a later call on a writeable context open a fresh
                // connection instead of reusing the disposed one.
                _Connection = null;
            }
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
        {
            return Retrieve(criteria);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
        {
            // Cast throws if an entity is not a T, for example when the criteria's EntityType
            // differs from T.
            return Retrieve(criteria).Cast<T>().ToList();
        }

        /// <summary>
        /// The first entity that the criteria find, or null.
        /// </summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
        {
            // Every matching row is read and built before the first is taken.
            return Retrieve(criteria).FirstOrDefault();
        }

        /// <summary>
        /// Fills the entity by its primary key; Verified tells whether the row exists.
        /// </summary>
        public void RetrieveEntity(EntityObject entity)
        {
            EntityMap map = EntityMap.Of(entity.GetType());
            List<object> parameters = new List<object>();
            // For table T with columns A and B and key A this gives SELECT A, B FROM T WHERE A =
            // placeholder; KeyWhere adds the key value to parameters and throws when the table has
            // no primary key.
            string sql = "SELECT " + string.Join(", ", map.Columns.Keys) + " FROM " + map.Table + " WHERE " + KeyWhere(map, entity, parameters);
            // Reset before the read so that a missing row leaves Verified false; only Fill sets it
            // true.
            entity.Verified = false;
            Execute(sql, parameters, command =>
            {
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Only the first row is used; properties whose column is NULL keep their
                        // current value.
                        Fill(map, entity, reader);
                    }
                }
            });
        }

        /// <summary>
        /// UPDATE by primary key when the entity was read or saved before, else INSERT.
        /// </summary>
        public void SaveChanges(EntityObject entity)
        {
            EntityMap map = EntityMap.Of(entity.GetType());
            List<object> parameters = new List<object>();
            string sql;
            // True after a read through Fill or a SaveChanges; false after DeleteEntity or a
            // RetrieveEntity that found no row.
            if (entity.Verified)
            {
                string[] keys = KeyColumns(map.Table);
                // Key columns are left out of SET and used only in WHERE, with the entity's
                // current key values. The SET values are added to parameters before KeyWhere adds
                // the key values, matching their order in the text.
                List<string> sets = map.Columns.Keys.Where(c => !keys.Contains(c, StringComparer.OrdinalIgnoreCase))
                    .Select(c => c + " = " + Condition.Parameter(parameters, Value(map, entity, c))).ToList();
                sql = "UPDATE " + map.Table + " SET " + string.Join(", ", sets) + " WHERE " + KeyWhere(map, entity, parameters);
            }
            else
            {
                // Every mapped column is inserted, keys included; DateTime members still at
                // MinValue go in as NULL through Value.
                List<string> values = map.Columns.Keys.Select(c => Condition.Parameter(parameters, Value(map, entity, c))).ToList();
                sql = "INSERT INTO " + map.Table + " (" + string.Join(", ", map.Columns.Keys) + ") VALUES (" + string.Join(", ", values) + ")";
            }
            Execute(sql, parameters, command => command.ExecuteNonQuery());
            // Set only after the command returned, so a failed INSERT leaves the entity to be
            // inserted again on the next save.
            entity.Verified = true;
        }

        public void DeleteEntity(EntityObject entity)
        {
            EntityMap map = EntityMap.Of(entity.GetType());
            List<object> parameters = new List<object>();
            // The affected-row count is discarded, so deleting a row that does not exist raises no
            // error.
            Execute("DELETE FROM " + map.Table + " WHERE " + KeyWhere(map, entity, parameters), parameters, command => command.ExecuteNonQuery());
            entity.Verified = false;
        }

        /// <summary>
        /// The primary-key columns of a table, read once from the database catalog.
        /// </summary>
        public string[] KeyColumns(string table)
        {
            // The lock covers only the dictionary; the catalog query runs outside it, so two
            // threads may both query a new table, and each writes the same result.
            lock (PrimaryKeys)
            {
                string[] keys;
                if (PrimaryKeys.TryGetValue(table, out keys)) return keys;
            }
            List<string> found = new List<string>();
            // to_regclass(lower(...)) resolves the name in lower case; an unknown table gives
            // NULL, matches no index and yields an empty list rather than an error. Names come
            // back in attribute order and are upper-cased.
            Execute("SELECT a.attname FROM pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid AND a.attnum = ANY(i.indkey) " +
                    "WHERE i.indisprimary AND i.indrelid = to_regclass(lower(@p0)) ORDER BY a.attnum", new List<object> { table }, command =>
            {
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) found.Add(reader.GetString(0).ToUpperInvariant());
                }
            });
            lock (PrimaryKeys)
            {
                // Stored even when empty, so a table without a primary key is not queried again.
                PrimaryKeys[table] = found.ToArray();
            }
            return found.ToArray();
        }

        /// <summary>
        /// Runs one command on the request's connection and transaction, or on a short
        /// connection of its own when the context is not writeable.
        /// </summary>
        internal void Execute(string sql, IEnumerable<object> parameters, Action<NpgsqlCommand> action)
        {
            // Values become named parameters p0, p1 and so on in list order, so the placeholders
            // in sql must use those names in the same order.
            ExecuteNamed(sql, parameters.Select((v, i) => new KeyValuePair<string, object>("p" + i, v)), action);
        }

        internal void ExecuteNamed(string sql, IEnumerable<KeyValuePair<string, object>> parameters, Action<NpgsqlCommand> action)
        {
            // A non-writeable context always opens a new connection, whatever _Connection holds.
            NpgsqlConnection connection = Writeable ? _Connection : null;
            if (connection == null)
            {
                connection = new NpgsqlConnection(_ConnectionString);
                connection.Open();
                // Kept for later calls only when writeable; Close disposes it then, not this
                // method.
                if (Writeable) _Connection = connection;
            }
            try
            {
                // Begins a transaction on the first writeable call and on the first call after
                // each Commit or RollBack.
                if (Writeable && _Transaction == null) _Transaction = connection.BeginTransaction();
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection, Writeable ? _Transaction : null))
                {
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        // A null value is sent as DBNull, so it reaches the database as SQL NULL.
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                    }
                    // The action must finish with the command, including any reader, before it
                    // returns, because the command is then disposed, and so is the connection when
                    // the context is not writeable.
                    action(command);
                }
            }
            finally
            {
                // A writeable connection stays open even when the command throws; the caller's
                // RollBack or Close ends it.
                if (!Writeable) connection.Dispose();
            }
        }

        private List<EntityObject> Retrieve(CriteriaRetrieve criteria)
        {
            List<object> parameters = new List<object>();
            // The criteria write the SQL and fill parameters in placeholder order; selected
            // columns that the map lacks are skipped by Fill.
            string sql = criteria.Sql(parameters);
            List<EntityObject> entities = new List<EntityObject>();
            Execute(sql, parameters, command =>
            {
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Activator.CreateInstance needs EntityType to have a public parameterless
                        // constructor.
                        EntityObject entity = (EntityObject)Activator.CreateInstance(criteria.EntityType);
                        Fill(criteria.Map, entity, reader);
                        entities.Add(entity);
                    }
                }
            });
            return entities;
        }

        /// <summary>
        /// Copies a row into the entity; NULL leaves the member at its initial value.
        /// </summary>
        private static void Fill(EntityMap map, EntityObject entity, NpgsqlDataReader reader)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                PropertyInfo property;
                // Columns are matched to properties by the name the reader reports. NULLs and
                // unmapped columns are skipped, so the entity keeps its initial values for them,
                // such as the empty strings of the entity classes here.
                if (reader.IsDBNull(i) || !map.Columns.TryGetValue(reader.GetName(i), out property)) continue;
                // Convert.ChangeType turns the reader's value into the property's type, for
                // example a numeric into decimal, and throws when the value does not convert.
                property.SetValue(entity, Convert.ChangeType(reader.GetValue(i), property.PropertyType));
            }
            // Set even when every column was NULL or unmapped.
            entity.Verified = true;
        }

        private static object Value(EntityMap map, EntityObject entity, string column)
        {
            object value = map.Columns[column].GetValue(entity);
            // A DateTime at MinValue (the initial value of the entities' date fields) is written
            // as NULL; every other value passes unchanged.
            return value is DateTime && (DateTime)value == DateTime.MinValue ? null : value;
        }

        private string KeyWhere(EntityMap map, EntityObject entity, List<object> parameters)
        {
            string[] keys = KeyColumns(map.Table);
            // Without key columns no row can be addressed, so retrieve by key, update and delete
            // stop here before their statement runs.
            if (keys.Length == 0) throw new InvalidOperationException(map.Table + " has no primary key");
            // Keys A and B give A = first placeholder AND B = second placeholder, with each value
            // added to parameters in that order.
            return string.Join(" AND ", keys.Select(k => k + " = " + Condition.Parameter(parameters, Value(map, entity, k))));
        }
    }
}
