using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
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
    /// per list property. Loads and stores whole graphs.
    /// </summary>
    public static class EntityDAL
    {
        /// <summary>The type whose table holds dtoType: the class right below DTOBase.</summary>
        public static Type TableOf(Type dtoType)
        {
            while (dtoType.BaseType != null && dtoType.BaseType != typeof(DTOBase) && typeof(IEntity).IsAssignableFrom(dtoType.BaseType))
                dtoType = dtoType.BaseType;
            return dtoType;
        }

        private static string Q(string name)
        {
            return "\"" + name + "\"";
        }

        private static string LinkTable(Type owner, PropertyInfo list)
        {
            return Q(TableOf(owner).Name + "_" + list.Name);
        }

        public static IEntity Load(Type dtoType, Guid id)
        {
            using (NpgsqlConnection c = Database.Open(null))
                return Load(c, dtoType, id, new Dictionary<Guid, IEntity>());
        }

        public static IList List(Type dtoType)
        {
            ArrayList result = new ArrayList();
            using (NpgsqlConnection c = Database.Open(null))
            {
                Dictionary<Guid, IEntity> loaded = new Dictionary<Guid, IEntity>();
                foreach (Guid id in Ids(c, "SELECT \"Id\" FROM " + Q(TableOf(dtoType).Name)))
                    result.Add(Load(c, dtoType, id, loaded));
            }
            return result;
        }

        /// <summary>The number of stored dtoType; while Save asks about new entities, these count too.</summary>
        public static int Count(Type dtoType)
        {
            if (_saving != null)
                return Count(_saving, dtoType);
            using (NpgsqlConnection c = Database.Open(null))
                return Count(c, dtoType);
        }

        private static int Count(NpgsqlConnection c, Type dtoType)
        {
            return Convert.ToInt32(Database.Command(c, "SELECT count(*) FROM " + Q(TableOf(dtoType).Name)).ExecuteScalar());
        }

        private static List<Guid> Ids(NpgsqlConnection c, string sql, params object[] values)
        {
            List<Guid> ids = new List<Guid>();
            using (NpgsqlDataReader r = Database.Command(c, sql, values).ExecuteReader())
                while (r.Read())
                    ids.Add(r.GetGuid(0));
            return ids;
        }

        private static IEntity Load(NpgsqlConnection c, Type dtoType, Guid id, Dictionary<Guid, IEntity> loaded)
        {
            IEntity entity;
            if (loaded.TryGetValue(id, out entity))
                return entity;

            Dictionary<string, object> row = new Dictionary<string, object>();
            using (NpgsqlDataReader r = Database.Command(c, "SELECT * FROM " + Q(TableOf(dtoType).Name) + " WHERE \"Id\" = @p0", id).ExecuteReader())
            {
                if (!r.Read())
                    return null;
                for (int i = 0; i < r.FieldCount; i++)
                    row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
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
                    p.SetValue(entity, Load(c, p.PropertyType, (Guid)row[p.Name], loaded), null);
            foreach (PropertyInfo p in props.Lists)
            {
                EntityList list = (EntityList)p.GetValue(entity, null);
                foreach (Guid itemId in Ids(c, "SELECT \"ItemId\" FROM " + LinkTable(dtoType, p) + " WHERE \"OwnerId\" = @p0", id))
                {
                    IEntity item = Load(c, list.ItemType, itemId, loaded);
                    if (item != null)
                        list.Add(item);
                }
            }
            return entity;
        }

        [ThreadStatic]
        private static NpgsqlConnection _saving;

        /// <summary>
        /// Stores root and every entity it reaches in one transaction. The new entities are then
        /// handed to allowNew, before the commit (Count sees them); when it refuses, nothing is
        /// stored and false is returned.
        /// </summary>
        public static bool Save(IPersistent root, Func<IList<IEntity>, bool> allowNew)
        {
            using (NpgsqlConnection c = Database.Open(null))
            using (NpgsqlTransaction tx = c.BeginTransaction())
            {
                List<IEntity> added = new List<IEntity>();
                Save(c, root, added, new HashSet<Guid>());
                _saving = c;
                try
                {
                    if (added.Count > 0 && !allowNew(added))
                    {
                        tx.Rollback();
                        return false;
                    }
                }
                finally
                {
                    _saving = null;
                }
                tx.Commit();
                return true;
            }
        }

        private static void Save(NpgsqlConnection c, IEntity entity, List<IEntity> added, HashSet<Guid> saved)
        {
            if (entity == null || !saved.Add(entity.Id))
                return;

            Type dtoType = entity.GetType();
            string table = Q(TableOf(dtoType).Name);
            if (Database.Command(c, "SELECT 1 FROM " + table + " WHERE \"Id\" = @p0", entity.Id).ExecuteScalar() == null)
                added.Add(entity);

            EntityProperties props = EntityProperties.Of(dtoType);
            List<string> columns = new List<string> { Q("Id") };
            List<object> values = new List<object> { entity.Id };
            foreach (PropertyInfo p in props.Values)
            {
                columns.Add(Q(p.Name));
                values.Add(p.GetValue(entity, null));
            }
            foreach (PropertyInfo p in props.References)
            {
                IEntity reference = (IEntity)p.GetValue(entity, null);
                columns.Add(Q(p.Name));
                values.Add(reference == null ? (object)null : reference.Id);
            }
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", columns) + ") VALUES ("
                + string.Join(", ", columns.Select((col, i) => "@p" + i)) + ") ON CONFLICT (\"Id\") DO "
                + (columns.Count == 1 ? "NOTHING" : "UPDATE SET " + string.Join(", ", columns.Skip(1).Select(col => col + " = EXCLUDED." + col)));
            Database.Command(c, sql, values.ToArray()).ExecuteNonQuery();

            foreach (PropertyInfo p in props.References)
                Save(c, (IEntity)p.GetValue(entity, null), added, saved);
            foreach (PropertyInfo p in props.Lists)
            {
                string link = LinkTable(dtoType, p);
                Database.Command(c, "DELETE FROM " + link + " WHERE \"OwnerId\" = @p0", entity.Id).ExecuteNonQuery();
                foreach (IEntity item in (EntityList)p.GetValue(entity, null))
                {
                    Database.Command(c, "INSERT INTO " + link + " (\"OwnerId\", \"ItemId\") VALUES (@p0, @p1)", entity.Id, item.Id).ExecuteNonQuery();
                    Save(c, item, added, saved);
                }
            }
        }

        /// <summary>Deletes the entity's row, its own links, and its place in every list that holds it.</summary>
        public static void Delete(IPersistent entity)
        {
            Type dtoType = entity.GetType();
            using (NpgsqlConnection c = Database.Open(null))
            using (NpgsqlTransaction tx = c.BeginTransaction())
            {
                foreach (PropertyInfo p in EntityProperties.Of(dtoType).Lists)
                    Database.Command(c, "DELETE FROM " + LinkTable(dtoType, p) + " WHERE \"OwnerId\" = @p0", entity.Id).ExecuteNonQuery();
                foreach (Type owner in EntityFactory.Instance.Types.Select(TableOf).Distinct())
                    foreach (PropertyInfo p in EntityProperties.Of(owner).Lists)
                        if (((EntityList)p.GetValue(Activator.CreateInstance(owner), null)).ItemType.IsAssignableFrom(dtoType))
                            Database.Command(c, "DELETE FROM " + LinkTable(owner, p) + " WHERE \"ItemId\" = @p0", entity.Id).ExecuteNonQuery();
                Database.Command(c, "DELETE FROM " + Q(TableOf(dtoType).Name) + " WHERE \"Id\" = @p0", entity.Id).ExecuteNonQuery();
                tx.Commit();
            }
        }
    }
}
