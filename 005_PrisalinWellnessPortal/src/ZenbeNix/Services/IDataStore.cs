/*
 * Declares asynchronous add, update, delete and lookup of T items keyed by string id, with writes
 * reporting success as a bool and listing optionally forcing a refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;


namespace ZenbeNix.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
