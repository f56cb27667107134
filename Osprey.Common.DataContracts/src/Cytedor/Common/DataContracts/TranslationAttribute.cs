/*
 * Attribute that records a table name given in its constructor; the name cannot be changed from
 * outside afterwards.
 */
using System;

namespace Osprey.Common.DataContracts
{
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }
    }
}
