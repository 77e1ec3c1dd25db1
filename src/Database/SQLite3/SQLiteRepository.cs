/*
 * Stores Entity subclasses in one SQLite database file, mapping each type marked with
 * EntityTableAttribute to a table and each EntityField property to a column. Every public
 * operation goes through ExecuteInSafeEnvironment. It checks the type, opens the shared
 * connection, finds or creates the table and compares its columns with the type. It then runs one
 * record-level helper per item and closes the connection again. Values pass through Serialize on
 * the way in and Deserialize on the way out, so a TimeSpan lives in the database as ticks. After a
 * batch of creates, updates or deletes succeeds, each item is pushed to one of three subjects,
 * which the When methods expose filtered by entity type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace SOLTALIX.Database.SQLite3
{
    public sealed class SQLiteRepository : IRepository, IDisposable
    {
        /// <summary>
        /// Filled with the database path by the constructor; for "data.db" the result is "Data
        /// Source=data.db;Version=3;UseUTF16Encoding=True;".
        /// </summary>
        private const string ConnectionStringFormatTemplate =
            "Data Source={0};Version=3;UseUTF16Encoding=True;";

        private readonly string connectionString;
        /// <summary>
        /// One connection for the repository's whole lifetime; it stays closed between calls and is
        /// opened and closed around each operation by ExecuteInSafeEnvironment.
        /// </summary>
        private readonly SQLiteConnection sqliteConnection;
        private readonly string path;
        /// <summary>
        /// Set by RegisterTypes. Its keys are the only property types an entity may use, and its
        /// values are the column types that CreateTable writes.
        /// </summary>
        private IDictionary<Type, string> typeMapping;
        /// <summary>
        /// Shared by all entity types; WhenCreated filters it per type, and Create pushes to it
        /// only after every item of a batch has been inserted.
        /// </summary>
        private readonly Subject<Entity> whenCreated = new Subject<Entity>();
        private readonly Subject<Entity> whenUpdated = new Subject<Entity>();
        private readonly Subject<Entity> whenDeleted = new Subject<Entity>();

        /// <summary>
        /// Creates the database file when it does not exist yet but does not open the connection.
        /// The type table is filled here, before any operation can need it.
        /// </summary>
        public SQLiteRepository(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path", "Path to the SQLite3 database file can not be null.");
            }

            // Null has already been rejected with its own exception type, so this branch only
            // catches an empty path.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("Path to the SQLite3 database file is empty.", "path");
            }

            if (!File.Exists(path))
            {
                // An existing file is used as it is; only a missing one is created.
                SQLiteConnection.CreateFile(path);
            }

            RegisterTypes();
            this.path = path;
            connectionString = string.Format(CultureInfo.InvariantCulture, ConnectionStringFormatTemplate, path);
            sqliteConnection = new SQLiteConnection(connectionString);
        }

        /// <summary>
        /// Passes only items whose runtime type is TEntity or derives from it, so subscribing with
        /// a base entity type also yields its subclasses, and the cast after the filter cannot
        /// fail.
        /// </summary>
        public IObservable<TEntity> WhenCreated<TEntity>() where TEntity : Entity, new()
        {
            return whenCreated.Where(e => e is TEntity).Select(e => ((TEntity) e));
        }

        /// <summary>
        /// Same per-type filtering as WhenCreated, over the subject that Update feeds.
        /// </summary>
        public IObservable<TEntity> WhenUpdated<TEntity>() where TEntity : Entity, new()
        {
            return whenUpdated.Where(e => e is TEntity).Select(e => ((TEntity) e));
        }

        /// <summary>
        /// Same per-type filtering as WhenCreated, over the subject that Delete feeds.
        /// </summary>
        public IObservable<TEntity> WhenDeleted<TEntity>() where TEntity : Entity, new()
        {
            return whenDeleted.Where(e => e is TEntity).Select(e => ((TEntity) e));
        }

        public string DataSource
        {
            get { return path; }
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <seealso cref="SOLTALIX.Database.SQLite3.SQLiteRepository"/>.
        /// </summary>
        public void Dispose()
        {
            // Disposes the one connection that every operation opens and closes.
            sqliteConnection.Dispose();
        }

        /// <summary>
        /// Creates the specified item at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to create.</typeparam>
        /// <param name="item">Item to write at the database.</param>
        public void Create<T>(T item) where T : Entity, new()
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The single-item overloads wrap the item in a one-element array, so validation, table
            // handling and notification live only in the batch overload.
            Create(new[] {item});
        }

        /// <summary>
        /// Creates the specified sequence of items at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to create.</typeparam>
        /// <param name="items">Sequence of items to write at the database.</param>
        public void Create<T>(IEnumerable<T> items) where T : Entity, new()
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // An empty batch returns before ExecuteInSafeEnvironment, so no table is created and
            // the connection is never opened. The sequence is enumerated again by the foreach and
            // by ToList, so it should yield the same items each time.
            if (!items.Any())
            {
                return;
            }

            // A missing table is built from the type's fields before the inserts, which makes
            // Create the only operation that creates tables.
            ExecuteInSafeEnvironment<T>(TableNotFoundBehaior.CreateNewTable,
                                        tableName =>
                                        {
                                            foreach (T item in items)
                                            {
                                                AddRecord(tableName, item);
                                            }

                                            // Notifications go out only after the loop finishes.
                                            // If an insert throws, earlier rows stay written, but
                                            // no item of the batch is announced.
                                            items.ToList().ForEach(i => whenCreated.OnNext(i));
                                        });
        }

        /// <summary>
        /// Reads the specified item at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to read.</typeparam>
        /// <param name="id">Specified id of item to read.</param>
        /// <returns><typeparamref name="T"/> instance, if item successfully loaded by specified id; otherwise null.</returns>
        public T Read<T>(Guid id) where T : Entity, new()
        {
            // Stays null when no row has the id. A missing table throws InvalidEntityTypeException
            // instead of returning null.
            T entity = null;
            ExecuteInSafeEnvironment<T>(TableNotFoundBehaior.ThrowException,
                                        tableName => { entity = ReadRecord<T>(tableName, id); });

            return entity;
        }

        /// <summary>
        /// Returns <see cref="System.Linq.IQueryable"/> sequence by specified entity type.
        /// </summary>
        /// <typeparam name="T">Entity type in requested sequence.</typeparam>
        public IQueryable<T> All<T>() where T : Entity, new()
        {
            // Returned unchanged when the table does not exist yet, so All on a never-stored type
            // gives an empty sequence instead of an error.
            IQueryable<T> entities = new List<T>().AsQueryable();
            ExecuteInSafeEnvironment<T>(TableNotFoundBehaior.DoNotExecuteAction,
                                        tableName => { entities = ReadAllRecords<T>(tableName); });

            return entities;
        }

        /// <summary>
        /// Updates the specified item at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to update.</typeparam>
        /// <param name="item">Item to update at the database.</param>
        public void Update<T>(T item) where T : Entity, new()
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            Update(new[] {item});
        }

        /// <summary>
        /// Updates the specified sequence of items at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to update.</typeparam>
        /// <param name="items">Sequence of items to update at the database.</param>
        public void Update<T>(IEnumerable<T> items) where T : Entity, new()
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // As in Create, an empty batch skips the table lookup, so updating nothing does not
            // throw even when the table is missing.
            if (!items.Any())
            {
                return;
            }

            // A missing table throws here, since there is no row to change.
            ExecuteInSafeEnvironment<T>(TableNotFoundBehaior.ThrowException,
                                        tableName =>
                                        {
                                            foreach (T item in items)
                                            {
                                                UpdateRecord(tableName, item);
                                            }

                                            // Sent only after every row is updated; a failing
                                            // update leaves the whole batch unannounced.
                                            items.ToList().ForEach(i => whenUpdated.OnNext(i));
                                        });
        }

        /// <summary>
        /// Deletes the specified item from the database.
        /// </summary>
        /// <typeparam name="T">Specified type for item to delete.</typeparam>
        /// <param name="item">Item to delete from the database.</param>
        public void Delete<T>(T item) where T : Entity, new()
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            Delete(new[] {item});
        }

        /// <summary>
        /// Deletes the specified sequence of items from the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the sequece of item to delete.</typeparam>
        /// <param name="items">Sequence of items to delete from the database.</param>
        public void Delete<T>(IEnumerable<T> items) where T : Entity, new()
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // An empty batch returns before any table lookup, so deleting nothing never throws for
            // a missing table.
            if (!items.Any())
            {
                return;
            }

            ExecuteInSafeEnvironment<T>(TableNotFoundBehaior.ThrowException,
                                        tableName =>
                                        {
                                            foreach (T item in items)
                                            {
                                                RemoveRecord(tableName, item);
                                            }

                                            // As with Create and Update, items are announced only
                                            // after all deletes have run.
                                            items.ToList().ForEach(i => whenDeleted.OnNext(i));
                                        });
        }

        /// <summary>
        /// Requires the type to carry EntityTableAttribute, which ExecuteInSafeEnvironment checks
        /// before calling here. A null or empty TableName falls back to the class name:
        /// [EntityTable(TableName = "People")] class Person gives "People", and a bare
        /// [EntityTable] gives "Person". The lookup includes inherited attributes, so a subclass
        /// without its own attribute uses its base's setting.
        /// </summary>
        private static string RetriveTableNameFromType<T>() where T : Entity, new()
        {
            var attribute = typeof (T).GetCustomAttributes(typeof (EntityTableAttribute), true).SingleOrDefault() as
                            EntityTableAttribute;

            if (!string.IsNullOrEmpty(attribute.TableName))
            {
                return attribute.TableName;
            }

            return typeof (T).Name;
        }

        private static string Bracket(string value)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}]", value);
        }

        /// <summary>
        /// TimeSpan is the only type converted on the way in, to its tick count; 1.5 seconds
        /// becomes 15000000. Every other value, null included, goes to the parameter unchanged.
        /// </summary>
        private static object Serialize(object obj)
        {
            if (obj == null)
            {
                return obj;
            }

            if (obj.GetType() == typeof (TimeSpan))
            {
                return ((TimeSpan) obj).Ticks;
            }

            return obj;
        }

        /// <summary>
        /// Reverses Serialize. DBNull becomes null, and a TimeSpan property is rebuilt from the
        /// stored tick count. Any other value is returned as the provider read it, so its type has
        /// to fit the property for SetValue to accept it.
        /// </summary>
        private static object Deserialize(object obj, Type propertyType)
        {
            if (obj == null)
            {
                return obj;
            }

            if (obj == DBNull.Value)
            {
                return null;
            }

            if (propertyType == typeof (TimeSpan))
            {
                return TimeSpan.FromTicks(Convert.ToInt64(obj, CultureInfo.InvariantCulture));
            }

            return obj;
        }

        private static string FormatToColumnParameter(string columnName)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}] = @{0}", columnName);
        }

        /// <summary>
        /// Both type checks run before the connection opens: property types against typeMapping
        /// first, then the table attribute that RetriveTableNameFromType relies on. With the
        /// connection open, an existing table is checked against T's fields, and a missing one is
        /// handled by tableNotFoundBehaior. The action receives the table name. The finally closes
        /// the connection whether the action completes, throws or is skipped.
        /// </summary>
        private void ExecuteInSafeEnvironment<T>(TableNotFoundBehaior tableNotFoundBehaior, Action<string> executedAction)
            where T : Entity, new()
        {
            if (executedAction == null)
            {
                throw new ArgumentNullException("executedAction");
            }

            typeof (T).EnsureHasCorrectProperties(typeMapping.Select(t => t.Key).ToList());
            typeof (T).EnsureHasEntityTableAttribute();

            string typeName = RetriveTableNameFromType<T>();
            sqliteConnection.Open();
            try
            {
                if (IsTableAlredyExist(typeName))
                {
                    // An existing table that lacks a column or has a different column type throws
                    // InvalidEntityTypeException before the action runs.
                    ValidateSchema<T>(typeName);
                }
                else
                {
                    switch (tableNotFoundBehaior)
                    {
                        case TableNotFoundBehaior.CreateNewTable:
                            CreateTable<T>(typeName);
                            break;

                        case TableNotFoundBehaior.ThrowException:
                            throw new InvalidEntityTypeException(
                                string.Format(CultureInfo.InvariantCulture, "Could not found table with '{0}' name.",
                                              typeName));

                        case TableNotFoundBehaior.DoNotExecuteAction:
                            sqliteConnection.Close();
                            return;
                    }
                }

                executedAction(typeName);
            }
            finally
            {
                sqliteConnection.Close();
            }
        }

        private void RegisterTypes()
        {
            // Every key is a type that an EntityField property may have; TimeSpan shares bigint
            // with long because Serialize stores it as ticks.
            typeMapping = new Dictionary<Type, string>
                          {
                              {typeof (int), "int"},
                              {typeof (short), "smallint"},
                              {typeof (long), "bigint"},
                              {typeof (bool), "bit"},
                              {typeof (string), "nvarchar(255)"},
                              {typeof (float), "single"},
                              {typeof (double), "float"},
                              {typeof (decimal), "decimal"},
                              {typeof (DateTime), "datetime"},
                              {typeof (TimeSpan), "bigint"},
                              {typeof (Guid), "guid"},
                          };
        }

        private void AddRecord<T>(string tableName, T item) where T : Entity, new()
        {
            IEnumerable<System.Reflection.PropertyInfo> propertyList = typeof (T).GetEntityFieldProperties();

            string columns = string.Join(",",
                                         typeof (T).GetEntityFieldProperties()
                                                   .Select(p => Bracket(p.Name)));

            string values = string.Join(",",
                                        typeof (T).GetEntityFieldProperties()
                                                  .Select(p =>
                                                          string.Format(CultureInfo.InvariantCulture, "@{0}", p.Name)));

            using (var insertCommand = new SQLiteCommand(sqliteConnection))
            {
                insertCommand.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                          "INSERT INTO [{0}] ({1}) VALUES ({2});",
                                                          tableName,
                                                          columns,
                                                          values);

                foreach (System.Reflection.PropertyInfo propertyInfo in propertyList)
                {
                    if (propertyInfo == null)
                    {
                        continue;
                    }

                    // Passed through Serialize, so a TimeSpan is bound as its ticks to match its
                    // bigint column.
                    object value = Serialize(propertyInfo.GetValue(item, null));
                    insertCommand.Parameters.AddWithValue(string.Format(CultureInfo.InvariantCulture, "@{0}",
                                                                        propertyInfo.Name),
                                                          value);
                }

                insertCommand.CommandType = CommandType.Text;
                insertCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Filters by Id only. Id is the table's primary key, so at most one row comes back, and
        /// only the first row is mapped.
        /// </summary>
        private T ReadRecord<T>(string tableName, Guid id) where T : Entity, new()
        {
            T entity;
            using (var adapter = new SQLiteDataAdapter(
                string.Format(CultureInfo.InvariantCulture, "SELECT * FROM [{0}] WHERE Id=@Id", tableName),
                sqliteConnection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@Id", id);


                using (var dataSet = new DataSet {Locale = CultureInfo.InvariantCulture})
                {
                    int count = adapter.Fill(dataSet);
                    if (count == 0)
                    {
                        // default(T) is null because T is a class, and Read passes that on as "not
                        // found".
                        return default(T);
                    }

                    var table = dataSet.Tables[0];
                    var row = table.Rows[0];
                    // ValidateSchema has already ensured that a column exists for each property
                    // filled below, each taking the value of the column with its name.
                    entity = (T) Activator.CreateInstance(typeof (T));
                    var propertyList = typeof (T).GetEntityFieldProperties();
                    foreach (var propertyInfo in propertyList)
                    {
                        propertyInfo.SetValue(entity, Deserialize(row[propertyInfo.Name], propertyInfo.PropertyType),
                                              null);
                    }
                }
            }

            return entity;
        }

        /// <summary>
        /// Reads the whole table into a list while the connection is open. The returned IQueryable
        /// runs over that list in memory, so later filters on it do not query the database and do
        /// not see later changes.
        /// </summary>
        private IQueryable<T> ReadAllRecords<T>(string tableName) where T : Entity, new()
        {
            IList<T> entities = new List<T>();
            var adapter = new SQLiteDataAdapter(
                string.Format(CultureInfo.InvariantCulture, "SELECT * FROM [{0}]", tableName), sqliteConnection);

            using (adapter)
            {
                using (var dataSet = new DataSet {Locale = CultureInfo.InvariantCulture})
                {
                    adapter.Fill(dataSet);
                    // Fill on an existing table yields one DataTable even with no rows, so an
                    // empty table gives an empty sequence.
                    DataTable dataTable = dataSet.Tables[0];
                    foreach (DataRow row in dataTable.Rows)
                    {
                        T entity = new T();
                        var propertyList = typeof (T).GetEntityFieldProperties();
                        foreach (var propertyInfo in propertyList)
                        {
                            propertyInfo.SetValue(entity,
                                                  Deserialize(row[propertyInfo.Name], propertyInfo.PropertyType), null);
                        }

                        entities.Add(entity);
                    }
                }
            }

            return entities.AsQueryable();
        }

        /// <summary>
        /// Overwrites every field but Id on the row whose id matches the item. A row that does not
        /// exist is not inserted, and the affected-row count from ExecuteNonQuery is discarded, so
        /// nothing signals that zero rows changed.
        /// </summary>
        private void UpdateRecord<T>(string tableName, T item) where T : Entity, new()
        {
            IEnumerable<System.Reflection.PropertyInfo> propertyList = typeof (T).GetEntityFieldProperties();

            // The id is left out of SET because it is the key; its parameter is still added with
            // the others, and again under the name WHERE [id] = @id uses, since parameter names
            // are matched case-sensitively.
            string parameters = string.Join(", ",
                                            propertyList
                                                      .Where(p => p.Name.ToUpperInvariant() != "ID")
                                                      .Select(p => FormatToColumnParameter(p.Name)));

            using (var updateCommand = new SQLiteCommand(sqliteConnection))
            {
                updateCommand.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                          "UPDATE [{0}] SET {1} WHERE [id] = @id;",
                                                          tableName, parameters);

                foreach (System.Reflection.PropertyInfo propertyInfo in propertyList)
                {
                    if (propertyInfo == null)
                    {
                        continue;
                    }

                    updateCommand.Parameters.AddWithValue(string.Format(CultureInfo.InvariantCulture, "@{0}",
                                                                        propertyInfo.Name),
                                                          Serialize(propertyInfo.GetValue(item, null)));
                }

                updateCommand.Parameters.AddWithValue("@id", item.Id);
                updateCommand.CommandType = CommandType.Text;
                updateCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes by Id alone; the item's other field values are ignored, and an id with no row
        /// deletes nothing without error.
        /// </summary>
        private void RemoveRecord<T>(string tableName, T item) where T : Entity, new()
        {
            using (var deleteCommand = new SQLiteCommand(sqliteConnection))
            {
                deleteCommand.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                          "DELETE FROM [{0}] WHERE Id=@Id;", tableName);
                deleteCommand.Parameters.AddWithValue("@Id", item.Id);
                deleteCommand.CommandType = CommandType.Text;
                deleteCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads the table with SELECT * to learn its columns as the provider types them, then
        /// requires a same-named column, compared case-sensitively, for each field. A TimeSpan
        /// property needs a long column because it is stored as ticks; every other property type
        /// must equal the column's type exactly. Only the entity's fields are checked, so extra
        /// columns in the table are allowed.
        /// </summary>
        private void ValidateSchema<T>(string tableName)
        {
            using (var command = new SQLiteCommand(sqliteConnection))
            {
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM [{0}]", tableName);
                using (var adapter = new SQLiteDataAdapter(command))
                {
                    using (var dataSet = new DataSet {Locale = CultureInfo.InvariantCulture})
                    {
                        adapter.Fill(dataSet);
                        IList<System.Reflection.PropertyInfo> propertyList =
                            typeof (T).GetEntityFieldProperties().ToList();

                        for (int i = 0; i < propertyList.Count(); i++)
                        {
                            int j = i;
                            DataColumn column =
                                dataSet.Tables[0].Columns.OfType<DataColumn>().SingleOrDefault(
                                    c => c.ColumnName == propertyList[j].Name);

                            if (column == null)
                            {
                                throw new InvalidEntityTypeException(
                                    string.Format(CultureInfo.InvariantCulture,
                                                  "Specified type '{0}' can not map at the existing table. {1}.",
                                                  typeof (T).FullName,
                                                  string.Format(CultureInfo.InvariantCulture,
                                                                "Could not find column for the '{0}' property",
                                                                propertyList[j].Name)));
                            }

                            // Checked before the exact-type test, because a TimeSpan column holds
                            // ticks and is read back as long.
                            if (propertyList[i].PropertyType == typeof (TimeSpan))
                            {
                                if (column.DataType != typeof (long))
                                {
                                    ThrowInvalidTypeException(propertyList[i]);
                                }

                                continue;
                            }

                            if (propertyList[i].PropertyType != column.DataType)
                            {
                                ThrowInvalidTypeException(propertyList[i]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The message names the column type from typeMapping that the property would have been
        /// created with, such as "guid" for a Guid property.
        /// </summary>
        private void ThrowInvalidTypeException(System.Reflection.PropertyInfo propertyInfo)
        {
            throw new InvalidEntityTypeException(
                string.Format(CultureInfo.InvariantCulture,
                              "Property '{0}' from type '{1}' can not map at the existing table. {2}.",
                              propertyInfo.Name,
                              propertyInfo.ReflectedType,
                              string.Format(CultureInfo.InvariantCulture,
                                            "Expected '{0}' type",
                                            typeMapping[propertyInfo.PropertyType])));
        }

        /// <summary>
        /// Builds the table from the type's fields alone; Guid Id and string Name give "CREATE
        /// TABLE [People] ([Id] guid PRIMARY KEY,[Name] nvarchar(255) );". It returns without a
        /// statement when no property is marked.
        /// </summary>
        private void CreateTable<T>(string tableName)
        {
            var propertyList = typeof (T).GetEntityFieldProperties();
            if (!propertyList.Any())
            {
                return;
            }

            // The primary key goes to the property named "Id" ignoring case, so "ID" or "id"
            // qualify too.
            string columns = string.Join(",",
                                         propertyList.Select(
                                             p => GetColumnDefinition(p.PropertyType, p.Name,
                                                                      p.Name.ToUpperInvariant() == "ID")));

            using (var tableCommand = new SQLiteCommand(sqliteConnection))
            {
                tableCommand.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                         "CREATE TABLE [{0}] ({1});",
                                                         tableName,
                                                         columns);

                tableCommand.CommandType = CommandType.Text;
                tableCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Lists every table in sqlite_master and compares names with C# string equality, so
        /// "People" and "people" count as different names.
        /// </summary>
        private bool IsTableAlredyExist(string typeName)
        {
            bool result = true;
            using (var adapter = new SQLiteDataAdapter("SELECT name FROM SQLITE_MASTER where type='table'",
                                                       sqliteConnection))
            {
                using (var dataSet = new DataSet {Locale = CultureInfo.InvariantCulture})
                {
                    adapter.Fill(dataSet);
                    result = dataSet.Tables[0].Rows.OfType<DataRow>().Any(t => t["name"].ToString() == typeName);
                }
            }

            return result;
        }

        /// <summary>
        /// The typeMapping lookup cannot miss here, because EnsureHasCorrectProperties rejects
        /// unmapped property types before CreateTable is reached.
        /// </summary>
        private string GetColumnDefinition(Type type, string name, bool isPrimaryKey)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}] {1} {2}",
                                 name,
                                 typeMapping[type],
                                 isPrimaryKey ? "PRIMARY KEY" : string.Empty);
        }

        /// <summary>
        /// Chosen per operation: Create builds a missing table; Read, Update and Delete throw; All
        /// skips the action and keeps its empty default.
        /// </summary>
        private enum TableNotFoundBehaior
        {
            CreateNewTable,
            ThrowException,
            DoNotExecuteAction
        }
    }
}
