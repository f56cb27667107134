/*
 * Two exception types: one with a fixed empty-database message, one wrapping a failed query's
 * inner exception.
 */
using System;

namespace MeterDbAccess
{
    public class DatabaseEmptyException : Exception
    {
        public DatabaseEmptyException() : base("The data base is empty") { }
    }

    public class SqlQueryFailed : Exception
    {
        public SqlQueryFailed(string message, Exception inner) : base(message, inner) { }
    }
}
