/*
 * Gives each item type T its own LiteDB collection in the app's local database, with insert,
 * upsert, update, delete and read methods for subclasses to use or override. Most write methods
 * hand the item back; UpdateItem and the delete return default(T) when nothing matched. Every
 * constructor first asks the DependencyService for IDataBaseAccess, so the platform's
 * implementation must be registered before any storage is created.
 */
using LiteDB;
using Prisalin.WellnessPortal.MyInterfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyStorage
{
    /// <summary>
    /// Base of the local storages: one LiteDB collection of T in the app's database (its path comes from the
    /// platform's IDataBaseAccess).
    /// </summary>
    public class LiteDBService<T>
    {
        /// <summary>
        /// One open LiteDatabase per file path, shared by the services of every T, so storages over
        /// the same file reuse one instance.
        /// </summary>
        static readonly ConcurrentDictionary<string, LiteDatabase> databases = new ConcurrentDictionary<string, LiteDatabase>();

        protected ILiteCollection<T> _collection;

        public LiteDBService()
        {
            var path = DependencyService.Get<IDataBaseAccess>().DatabasePath();
            // Shared connection mode lets LiteDB open the file for each operation instead of
            // holding it exclusively.
            var database = databases.GetOrAdd(path, p => new LiteDatabase(new ConnectionString { Filename = p, Connection = ConnectionType.Shared }));
            // The collection is named after T's simple type name, so two types of the same name in
            // different namespaces would share a collection.
            _collection = database.GetCollection<T>(typeof(T).Name);
        }

        public virtual T CreateItem(T item)
        {
            _collection.Insert(item);
            return item;
        }

        public virtual IEnumerable<T> CreateItems(IEnumerable<T> items)
        {
            _collection.Insert(items);
            return items;
        }

        public virtual IEnumerable<T> CreateBulkItem(IEnumerable<T> items)
        {
            _collection.InsertBulk(items);
            return items;
        }

        public virtual T InsertOrUpdate(T item)
        {
            _collection.Upsert(item);
            return item;
        }

        public virtual T UpdateItem(T item)
        {
            // Update gives false when no document has the item's id; the caller then gets
            // default(T), which is null for a class.
            return _collection.Update(item) ? item : default(T);
        }

        public virtual T DeleteItemAsync(T item)
        {
            // The id is found by mapping the item through the global BsonMapper, so T's id member
            // must map to _id there.
            var id = BsonMapper.Global.ToDocument(item)["_id"];
            return _collection.Delete(id) ? item : default(T);
        }

        public virtual IEnumerable<T> ReadAllItems()
        {
            return _collection.FindAll();
        }
    }

    public static class LiteCollectionExtensions
    {
        /// <summary>LiteDB 4's delete by predicate (LiteDB 5 calls it DeleteMany).</summary>
        public static int Delete<T>(this ILiteCollection<T> collection, Expression<Func<T, bool>> predicate) => collection.DeleteMany(predicate);
    }
}
