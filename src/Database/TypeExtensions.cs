/*
 * Reflection checks that the repository runs on an entity type before touching the database, plus
 * the lookup of the properties that become columns. A usable type carries EntityTableAttribute,
 * and each of its EntityField properties has a public setter and a type from the supplied list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SOLTALIX.Database
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Inherited attributes count, so a subclass of a decorated type passes.
        /// </summary>
        public static void EnsureHasEntityTableAttribute(this Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            var attributes = type.GetCustomAttributes(typeof (EntityTableAttribute), true);
            if (attributes == null || attributes.Count() == 0)
            {
                throw new InvalidEntityTypeException(string.Format(CultureInfo.InvariantCulture,
                                                                   "Type '{0}' must be decorated with 'EntityTable' attribute.",
                                                                   type.FullName));
            }
        }

        /// <summary>
        /// Only public instance properties marked EntityField are checked; unmarked ones are
        /// ignored. GetSetMethod() returns only a public setter, so a private or protected setter
        /// fails too. Types must match exactly, so int? is rejected even when int is listed.
        /// </summary>
        public static void EnsureHasCorrectProperties(this Type type, IList<Type> availableTypes)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            var propertyInfoList = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var propertyInfo in propertyInfoList)
            {
                object[] attributes = propertyInfo.GetCustomAttributes(typeof (EntityFieldAttribute), true);
                if (attributes.Count() == 0)
                {
                    continue;
                }

                var setter = propertyInfo.GetSetMethod();
                if (setter == null)
                {
                    throw new InvalidEntityTypeException(
                        string.Format(CultureInfo.InvariantCulture,
                                      "Property or indexer '{0}.{1}' cannot be assigned to -- it is read only",
                                      type.FullName,
                                      propertyInfo.Name));
                }

                if (!availableTypes.Any(t => t == propertyInfo.PropertyType))
                {
                    throw new InvalidEntityTypeException(
                        string.Format(CultureInfo.InvariantCulture,
                                      "Property type must be one of the following types: {0}",
                                      string.Join(",", availableTypes.Select(t => t.Name))));
                }
            }
        }

        /// <summary>
        /// Returns a lazy query that is evaluated again on each enumeration. It includes inherited
        /// public properties such as Entity.Id, and these are the columns of every table.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetEntityFieldProperties(this Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            return type.GetProperties().Where(
                propertyInfo => propertyInfo.GetCustomAttributes(typeof (EntityFieldAttribute), true).Count() > 0);
        }
    }
}
