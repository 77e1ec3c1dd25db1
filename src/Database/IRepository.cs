using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLTALIX.Database
{
    /// <summary>
    /// Defines methods to provide access to any repository.
    /// </summary>
    public interface IRepository : IDisposable
    {
        /// <summary>
        /// Streams every entity of TEntity or a subclass after it has been written.
        /// </summary>
        IObservable<TEntity> WhenCreated<TEntity>() where TEntity : Entity, new();

        /// <summary>
        /// Streams every entity of TEntity or a subclass after its update has run.
        /// </summary>
        IObservable<TEntity> WhenUpdated<TEntity>() where TEntity : Entity, new();

        /// <summary>
        /// Streams every entity of TEntity or a subclass after its delete has run.
        /// </summary>
        IObservable<TEntity> WhenDeleted<TEntity>() where TEntity : Entity, new();

        /// <summary>
        /// Creates the specified item at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to create.</typeparam>
        /// <param name="item">Item to write at the database.</param>
        void Create<T>(T item) where T : Entity, new();

        /// <summary>
        /// Creates the specified sequence of items at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to create.</typeparam>
        /// <param name="items">Sequence of items to write at the database.</param>
        void Create<T>(IEnumerable<T> items) where T : Entity, new();

        /// <summary>
        /// Reads the specified item at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to read.</typeparam>
        /// <param name="id">Specified id of item to read.</param>
        /// <returns><typeparamref name="T"/> instance, if item successfully loaded by specified id; otherwise null.</returns>
        T Read<T>(Guid id) where T : Entity, new();

        /// <summary>
        /// Returns <see cref="System.Linq.IQueryable"/> sequence by specified entity type.
        /// </summary>
        /// <typeparam name="T">Entity type in requested sequence.</typeparam>
        IQueryable<T> All<T>() where T : Entity, new();

        /// <summary>
        /// Updates the specified item at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to update.</typeparam>
        /// <param name="item">Item to update at the database.</param>
        void Update<T>(T item) where T : Entity, new();

        /// <summary>
        /// Updates the specified sequence of items at the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the item to update.</typeparam>
        /// <param name="items">Sequence of items to update at the database.</param>
        void Update<T>(IEnumerable<T> items) where T : Entity, new();

        /// <summary>
        /// Deletes the specified item from the database.
        /// </summary>
        /// <typeparam name="T">Specified type for item to delete.</typeparam>
        /// <param name="item">Item to delete from the database.</param>
        void Delete<T>(T item) where T : Entity, new();

        /// <summary>
        /// Deletes the specified sequence of items from the database.
        /// </summary>
        /// <typeparam name="T">Specified type for the sequece of item to delete.</typeparam>
        /// <param name="items">Sequence of items to delete from the database.</param>
        void Delete<T>(IEnumerable<T> items) where T : Entity, new();
    }
}
