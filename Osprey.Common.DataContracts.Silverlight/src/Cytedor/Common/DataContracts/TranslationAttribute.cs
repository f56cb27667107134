using System;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Used to flag the translation source type
    /// </summary>
    public class TranslationAttribute: Attribute
    {


        /// <summary>
        /// tableName names the source table used for translation.
        /// </summary>
        public TranslationAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }
    }
}
