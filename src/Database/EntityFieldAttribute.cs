/*
 * Marks a property as a stored column of an entity's table.
 */
using System;

namespace SOLTALIX.Database
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class EntityFieldAttribute : Attribute
    {
    }
}
