using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using JA.Framework.DTO;
using Npgsql;

namespace JA.Framework.DAL
{
    /// <summary>The configured PostgreSQL server (connection string "JA.Framework").</summary>
    public static class Database
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["JA.Framework"].ConnectionString; }
        }

        /// <summary>An open connection to database, or to the configured one when database is null.</summary>
        public static NpgsqlConnection Open(string database)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(ConnectionString);
            if (database != null)
                builder.Database = database;
            NpgsqlConnection connection = new NpgsqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        public static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return command;
        }
    }

    /// <summary>
    /// Plain tables: one per DTO type, named as the type, with a uuid "Id", one column per value
    /// property, one uuid column per reference, and a link table "Type_List" ("OwnerId", "ItemId")
    /// per list property. Loads and stores whole graphs; the items of an [Owned] list are stored
    /// and deleted with their owner.
    /// </summary>
    public static class EntityDAL
    {
        /// <summary>The type whose table holds dtoType: the class right below DTOBase.</summary>
        private static Type TableOf(Type dtoType)
        {
            while (dtoType.BaseType != null && dtoType.BaseType != typeof(DTOBase) && typeof(IEntity).IsAssignableFrom(dtoType.BaseType))
                dtoType = dtoType.BaseType;
            return dtoType;
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }

        private static string LinkTable(Type owner, PropertyInfo list)
        {
            return Quote(TableOf(owner).Name + "_" + list.Name);
        }

        private static Type ItemTypeOf(Type owner, PropertyInfo list)
        {
            return ((EntityList)list.GetValue(Activator.CreateInstance(owner), null)).ItemType;
        }

        private static bool IsOwned(PropertyInfo list)
        {
            return list.IsDefined(typeof(OwnedAttribute), true);
        }

        public static IEntity Load(Type dtoType, Guid id)
        {
            using (NpgsqlConnection connection = Database.Open(null))
                return Load(connection, dtoType, id, new Dictionary<Guid, IEntity>());
        }

        public static IList List(Type dtoType)
        {
            ArrayList result = new ArrayList();
            using (NpgsqlConnection connection = Database.Open(null))
            {
                Dictionary<Guid, IEntity> loaded = new Dictionary<Guid, IEntity>();
                foreach (Guid id in Ids(connection, "SELECT \"Id\" FROM " + Quote(TableOf(dtoType).Name)))
                    result.Add(Load(connection, dtoType, id, loaded));
            }
            return result;
        }

        /// <summary>The number of stored dtoType; while Save asks about new entities, these count too.</summary>
        public static int Count(Type dtoType)
        {
            if (_saving != null)
                return Count(_saving, dtoType);
            using (NpgsqlConnection connection = Database.Open(null))
                return Count(connection, dtoType);
        }

        private static int Count(NpgsqlConnection connection, Type dtoType)
        {
            return Convert.ToInt32(Database.Command(connection, "SELECT count(*) FROM " + Quote(TableOf(dtoType).Name)).ExecuteScalar());
        }

        private static List<Guid> Ids(NpgsqlConnection connection, string sql, params object[] values)
        {
            List<Guid> ids = new List<Guid>();
            using (NpgsqlDataReader reader = Database.Command(connection, sql, values).ExecuteReader())
                while (reader.Read())
                    ids.Add(reader.GetGuid(0));
            return ids;
        }

        private static IEntity Load(NpgsqlConnection connection, Type dtoType, Guid id, Dictionary<Guid, IEntity> loaded)
        {
            IEntity entity;
            if (loaded.TryGetValue(id, out entity))
                return entity;

            Dictionary<string, object> row = new Dictionary<string, object>();
            using (NpgsqlDataReader reader = Database.Command(connection, "SELECT * FROM " + Quote(TableOf(dtoType).Name) + " WHERE \"Id\" = @p0", id).ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                for (int i = 0; i < reader.FieldCount; i++)
                    row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            }

            entity = (IEntity)Activator.CreateInstance(dtoType);
            entity.Id = id;
            loaded[id] = entity;

            EntityProperties props = EntityProperties.Of(dtoType);
            foreach (PropertyInfo p in props.Values)
                if (row.ContainsKey(p.Name) && row[p.Name] != null)
                    p.SetValue(entity, row[p.Name], null);
            foreach (PropertyInfo p in props.References)
                if (row.ContainsKey(p.Name) && row[p.Name] != null)
                    p.SetValue(entity, Load(connection, p.PropertyType, (Guid)row[p.Name], loaded), null);
            foreach (PropertyInfo p in props.Lists)
            {
                EntityList list = (EntityList)p.GetValue(entity, null);
                foreach (Guid itemId in Ids(connection, "SELECT \"ItemId\" FROM " + LinkTable(dtoType, p) + " WHERE \"OwnerId\" = @p0", id))
                {
                    IEntity item = Load(connection, list.ItemType, itemId, loaded);
                    if (item != null)
                        list.Add(item);
                }
            }
            return entity;
        }

        [ThreadStatic]
        private static NpgsqlConnection _saving;

        /// <summary>
        /// Stores root, the items of its owned lists, and the entities it reaches that are not
        /// stored yet, in one transaction. The new entities are then handed to allowNew, before the
        /// commit (Count sees them); when it refuses, nothing is stored and false is returned.
        /// </summary>
        public static bool Save(IPersistent root, Func<IList<IEntity>, bool> allowNew)
        {
            using (NpgsqlConnection connection = Database.Open(null))
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                List<IEntity> added = new List<IEntity>();
                Save(connection, root, true, added, new HashSet<Guid>());
                _saving = connection;
                try
                {
                    if (added.Count > 0 && !allowNew(added))
                    {
                        transaction.Rollback();
                        return false;
                    }
                }
                finally
                {
                    _saving = null;
                }
                transaction.Commit();
                return true;
            }
        }

        /// <summary>
        /// Writes entity unless it is stored and overwrite is false; then its references and the
        /// items of its other lists only when they are not stored, the items of its owned lists
        /// always, and deletes the owned items it no longer holds.
        /// </summary>
        private static void Save(NpgsqlConnection connection, IEntity entity, bool overwrite, List<IEntity> added, HashSet<Guid> saved)
        {
            if (entity == null || saved.Contains(entity.Id))
                return;

            Type dtoType = entity.GetType();
            string table = Quote(TableOf(dtoType).Name);
            bool stored = Database.Command(connection, "SELECT 1 FROM " + table + " WHERE \"Id\" = @p0", entity.Id).ExecuteScalar() != null;
            if (stored && !overwrite)
                return;
            saved.Add(entity.Id);
            if (!stored)
                added.Add(entity);

            EntityProperties props = EntityProperties.Of(dtoType);
            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            columns.Add(Quote("Id"));
            values.Add(entity.Id);
            foreach (PropertyInfo p in props.Values)
            {
                columns.Add(Quote(p.Name));
                values.Add(p.GetValue(entity, null));
            }
            foreach (PropertyInfo p in props.References)
            {
                IEntity reference = (IEntity)p.GetValue(entity, null);
                columns.Add(Quote(p.Name));
                values.Add(reference == null ? (object)null : reference.Id);
            }
            string parameters = "@p0";
            string updates = string.Empty;
            for (int i = 1; i < columns.Count; i++)
            {
                parameters += ", @p" + i;
                updates += (i == 1 ? string.Empty : ", ") + columns[i] + " = EXCLUDED." + columns[i];
            }
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", columns.ToArray()) + ") VALUES (" + parameters
                + ") ON CONFLICT (\"Id\") DO " + (updates.Length == 0 ? "NOTHING" : "UPDATE SET " + updates);
            Database.Command(connection, sql, values.ToArray()).ExecuteNonQuery();

            foreach (PropertyInfo p in props.References)
                Save(connection, (IEntity)p.GetValue(entity, null), false, added, saved);
            foreach (PropertyInfo p in props.Lists)
            {
                EntityList list = (EntityList)p.GetValue(entity, null);
                List<Guid> owned = Unlink(connection, dtoType, p, entity.Id);
                foreach (IEntity item in list)
                {
                    Database.Command(connection, "INSERT INTO " + LinkTable(dtoType, p) + " (\"OwnerId\", \"ItemId\") VALUES (@p0, @p1)", entity.Id, item.Id).ExecuteNonQuery();
                    owned.Remove(item.Id);
                    Save(connection, item, IsOwned(p), added, saved);
                }
                foreach (Guid itemId in owned)
                    Delete(connection, list.ItemType, itemId);
            }
        }

        /// <summary>Deletes the owner's links of list; returns the items they led to when the list is owned, else none.</summary>
        private static List<Guid> Unlink(NpgsqlConnection connection, Type owner, PropertyInfo list, Guid ownerId)
        {
            string link = LinkTable(owner, list);
            List<Guid> owned = IsOwned(list) ? Ids(connection, "SELECT \"ItemId\" FROM " + link + " WHERE \"OwnerId\" = @p0", ownerId) : new List<Guid>();
            Database.Command(connection, "DELETE FROM " + link + " WHERE \"OwnerId\" = @p0", ownerId).ExecuteNonQuery();
            return owned;
        }

        /// <summary>Deletes the entity, the items of its owned lists, its own links, and its place in every list that holds it.</summary>
        public static void Delete(IPersistent entity)
        {
            using (NpgsqlConnection connection = Database.Open(null))
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                Delete(connection, entity.GetType(), entity.Id);
                transaction.Commit();
            }
        }

        private static void Delete(NpgsqlConnection connection, Type dtoType, Guid id)
        {
            foreach (PropertyInfo p in EntityProperties.Of(dtoType).Lists)
                foreach (Guid itemId in Unlink(connection, dtoType, p, id))
                    Delete(connection, ItemTypeOf(dtoType, p), itemId);
            foreach (Type owner in EntityFactory.Instance.Types)
                if (owner == TableOf(owner))
                    foreach (PropertyInfo p in EntityProperties.Of(owner).Lists)
                        if (ItemTypeOf(owner, p).IsAssignableFrom(dtoType))
                            Database.Command(connection, "DELETE FROM " + LinkTable(owner, p) + " WHERE \"ItemId\" = @p0", id).ExecuteNonQuery();
            Database.Command(connection, "DELETE FROM " + Quote(TableOf(dtoType).Name) + " WHERE \"Id\" = @p0", id).ExecuteNonQuery();
        }
    }
}
