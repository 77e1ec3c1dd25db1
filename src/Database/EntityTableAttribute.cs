/*
 * Marks an entity class for storage; a non-empty TableName names its table.
 */
using System;

namespace SOLTALIX.Database
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class EntityTableAttribute : Attribute
    {
        public string TableName { get; set; }
    }
}
