using System.Linq;
using System.Reflection;

namespace QuadaVia.SecondChance.Logging
{
    public static class ToStringConverter
    {
        /// <summary>
        /// The object's own ToString where its type has one, else its public fields and properties
        /// as "Name=value" pairs.
        /// </summary>
        public static string ToStringForLogging<T>(this T value)
        {
            if (value == null)
            {
                return "null";
            }
            var type = value.GetType();
            // An override anywhere above object, in the type or a base class, wins over the
            // reflection listing.
            if (type.GetMethod("ToString", System.Type.EmptyTypes).DeclaringType != typeof(object))
            {
                return value.ToString();
            }
            // Fields come first, then properties. Indexers are skipped because GetValue without
            // index arguments would throw. A getter that throws still fails the whole call.
            var members = type.GetFields(BindingFlags.Public | BindingFlags.Instance)
                              .Select(field => field.Name + "=" + field.GetValue(value))
                              .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                          .Where(property => property.GetIndexParameters().Length == 0)
                                          .Select(property => property.Name + "=" + property.GetValue(value)));
            // Example: a type P with field X = 1 and property Name = "a" gives "P { X=1, Name=a
            // }". A null member prints as "Name=".
            return type.Name + " { " + string.Join(", ", members) + " }";
        }
    }
}
