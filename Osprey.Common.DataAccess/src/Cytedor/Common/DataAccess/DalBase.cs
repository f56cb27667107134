using Osprey.Common.Data;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using System;
using System.Collections.Generic;
using System.Data;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Base for data-access classes. Every call that opens its own connection targets the database
    /// named by SqlProvider, so derived classes supply the provider and reuse these wrappers.
    /// </summary>
    public abstract class DalBase<TSqlProvider> : IDalBase<TSqlProvider>
        where TSqlProvider : ISqlProvider
    {
        #region IDALBase implementation

        /// <summary>
        /// Must be set before any protected method runs, because DBName reads through it on every
        /// call.
        /// </summary>
        public abstract TSqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Read on each access rather than cached, so replacing SqlProvider redirects all later
        /// calls to the new provider's database.
        /// </summary>
        protected String DBName { get { return SqlProvider.DbName; } }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates a connection to the database
        /// </summary>
        /// <returns>A database connection</returns>
        protected IDbConnection CreateConnection()
        {
            // Each call creates a new connection. The caller owns it and must dispose it, since
            // IDbConnection is IDisposable.
            return DbHelper.CreateDbConnection(DBName);
        }

        /// <summary>
        /// Executes a SQL statement.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="sql">The SQL to be executed.</param>
        /// <param name="mapFunc">Function that maps a result row into the return value.</param>
        protected List<TResult> ExecuteReader<TResult>(string sql, Func<IDataReader, TResult> mapFunc)
        {
            return DbHelper.ExecuteReader(DBName, sql, mapFunc);
        }
        /// <summary>
        /// Executes a SQL statement.
        /// </summary>
        /// <typeparam name="TParams">The type of the parameters.</typeparam>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="sql">The SQL to be executed.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="generateParameterMappings">Function that maps the parameters to database parameters</param>
        /// <param name="mapFunc">Function that maps a result row into the return value.</param>
        protected List<TResult> ExecuteReader<TParams, TResult>(string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings,
            Func<IDataReader, TResult> mapFunc)
        {
            return DbHelper.ExecuteReader(DBName, sql, parameters, generateParameterMappings, mapFunc);
        }

        protected List<TResult> ExecuteStoredProc<TParams, TResult>(string name, TParams parameters, Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings, Func<IDataReader, TResult> mapper)
        {
            return DbHelper.ExecuteStoredProc(DBName, name, parameters, generateParameterMappings, mapper);
        }

        protected TResult ExecuteReaderSingle<TResult>(string sql, Func<IDataReader, TResult> mapFunc)
        {
            return DbHelper.ExecuteReaderSingle(DBName, sql, mapFunc);
        }

        /// <summary>
        /// Runs on the caller's connection and transaction, which the caller keeps, commits and
        /// disposes. The DbHelper overload also receives DBName.
        /// </summary>
        protected TResult ExecuteReaderSingle<TResult>(string sql, Func<IDataReader, TResult> mapFunc, IDbConnection conn, IDbTransaction transaction)
        {
            return DbHelper.ExecuteReaderSingle(DBName, sql, mapFunc, conn, transaction);
        }

        protected TResult ExecuteReaderSingle<TParams, TResult>(string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings,
            Func<IDataReader, TResult> mapFunc)
        {
            return DbHelper.ExecuteReaderSingle(DBName, sql, parameters, generateParameterMappings, mapFunc);
        }

        /// <summary>
        /// Same ownership rule as the other overload that takes a connection: the caller keeps the
        /// connection and the transaction.
        /// </summary>
        protected TResult ExecuteReaderSingle<TParams, TResult>(string sql, TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings,
            Func<IDataReader, TResult> mapFunc,
            IDbConnection conn,
            IDbTransaction transaction)
        {
            return DbHelper.ExecuteReaderSingle(DBName, sql, parameters, generateParameterMappings, mapFunc, conn, transaction);
        }

        /// <summary>
        /// Executes a SQL update.
        /// </summary>
        /// <typeparam name="TParams">The type of the parameters.</typeparam>
        /// <param name="sql">The SQL to be executed.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="generateParameterMappings">Function that maps the parameters to database parameters</param>
        protected void ExecuteUpdate<TParams>(
            string sql,
            TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            DbHelper.ExecuteUpdate(this.DBName, sql, parameters, generateParameterMappings);
        }

        /// <summary>
        /// This overload alone does not pass DBName to DbHelper. The target is decided only by the
        /// supplied connection, and SqlProvider is not consulted here.
        /// </summary>
        protected void ExecuteUpdate<TParams>(
            string sql,
            TParams source,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings,
            IDbConnection connection,
            IDbTransaction transaction)
        {
            DbHelper.ExecuteUpdate(sql, source, generateParameterMappings, connection, transaction);
        }

        /// <summary>
        /// Executes a SQL insert.
        /// </summary>
        /// <typeparam name="TParams">The type of the parameters.</typeparam>
        /// <param name="sql">The SQL to be executed.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="generateParameterMappings">Function that maps the parameters to database parameters</param>
        protected int ExecuteInsert<TParams>(
            string sql,
            TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            return DbHelper.ExecuteInsert(this.DBName, sql, parameters, generateParameterMappings);
        }

        /// <summary>
        /// Returns nothing, unlike the overload without a connection, which passes on the int from
        /// DbHelper.ExecuteInsert. Use that overload when the value is needed.
        /// </summary>
        protected void ExecuteInsert<TParams>(
            string sql,
            TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings,
            IDbConnection conn,
            IDbTransaction tx)
        {
            // DBName and the caller's connection are both passed. The caller still owns the
            // connection and the transaction.
            DbHelper.ExecuteInsert(this.DBName, sql, parameters, generateParameterMappings, conn, tx);
        }

        /// <summary>
        /// Executes a SQL scalar statement.
        /// </summary>
        /// <typeparam name="TParams">The type of the parameters.</typeparam>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="sql">The SQL to be executed.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="generateParameterMappings">The function that maps the object properties to database parameters</param>
        protected TResult ExecuteScalar<TParams, TResult>(
            string sql,
            TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            return DbHelper.ExecuteScalar<TParams, TResult>(this.DBName, sql, parameters, generateParameterMappings);
        }

        /// <summary>
        /// Executes a SQL scalar statement.
        /// </summary>
        /// <typeparam name="TParams">The type of the parameters.</typeparam>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="sql">The SQL to be executed.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="generateParameterMappings">The function that maps the object properties to database parameters</param>
        protected TResult ExecuteScalar<TParams, TResult>(
            string sql,
            TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings,
            IDbConnection conn,
            IDbTransaction tx)
        {
            return DbHelper.ExecuteScalar<TParams, TResult>(this.DBName, sql, parameters, generateParameterMappings, conn, tx);
        }

        /// <summary>
        /// Takes no parameter mappings, so any values must already be written into the SQL text.
        /// </summary>
        protected TResult ExecuteScalar<TResult>(string sql)
        {
            // The helper member is named ExcuteScalar, so this call must match that spelling.
            return DbHelper.ExcuteScalar<TResult>(this.DBName, sql);
        }

        /// <summary>
        /// There is no overload that takes a connection, so a delete always runs on its own
        /// connection, outside any caller transaction.
        /// </summary>
        protected void ExecuteDelete<TParams>(
            string sql,
            TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            DbHelper.ExecuteDelete(this.DBName, sql, parameters, generateParameterMappings);
        }

        /// <summary>
        /// Like ExecuteDelete, this always runs on its own connection and cannot join a caller's
        /// transaction.
        /// </summary>
        protected void ExecuteMerge<TParams>(
            string sql,
            TParams parameters,
            Func<TParams, IEnumerable<DbParameterMapping>> generateParameterMappings)
        {
            DbHelper.ExecuteMerge(this.DBName, sql, parameters, generateParameterMappings);
        }

        /// <summary>
        /// Takes no parameters and returns nothing, so values must be inlined in the SQL and no
        /// result is reported back.
        /// </summary>
        protected void ExecuteNonQuery(
            string sql)
        {
            DbHelper.ExecuteNonQuery(this.DBName, sql);
        }

        #endregion
    }
}
