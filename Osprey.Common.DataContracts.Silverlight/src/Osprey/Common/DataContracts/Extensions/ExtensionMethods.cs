/*
 * Reflection and string helpers: GetAttributes filters a member's custom attributes by type, and
 * GetMemberInfo pulls the accessed member out of a lambda expression. The two Concat overloads
 * join items with a separator, and they differ only in taking a generic or a non-generic sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace Osprey.Common.DataContracts.Extensions
{
    public static class ExtensionMethods
    {
        public static IEnumerable<T> GetAttributes<T>(this MemberInfo member, bool inherit)
        {
            return Attribute.GetCustomAttributes(member, inherit).OfType<T>();
        }

        /// <summary>
        /// Expects a lambda whose body is a member access, which may be wrapped in a conversion
        /// such as boxing a value-type member to object. Any other shape throws
        /// InvalidCastException.
        /// </summary>
        public static MemberInfo GetMemberInfo(this Expression expression)
        {
            var lambda = (LambdaExpression)expression;

            MemberExpression memberExpression;
            if (lambda.Body is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)(lambda.Body);
                memberExpression = (MemberExpression)(unaryExpression.Operand);
            }
            else memberExpression = (MemberExpression)(lambda.Body);

            return memberExpression.Member;
        }

        /// <summary>
        /// Appends the separator after every item, then removes the last one. For example, 1, 2, 3
        /// joined with ", " gives "1, 2, 3", and an empty sequence gives "". A null item adds
        /// nothing but still gets a separator.
        /// </summary>
        public static string Concat<T>(this IEnumerable<T> vals, string separator)
        {
            var output = new StringBuilder("");
            foreach (var val in vals)
            {
                output.Append(val);
                output.Append(separator);
            }

            if (output.Length > 0)
            {
                output.Remove(output.Length - separator.Length, separator.Length);
            }

            return output.ToString();
        }

        /// <summary>
        /// Works like the generic overload, for sequences that are not generic.
        /// </summary>
        public static string Concat(this IEnumerable vals, string separator)
        {
            var output = new StringBuilder("");
            foreach (var val in vals)
            {
                output.Append(val);
                output.Append(separator);
            }

            if (output.Length > 0)
            {
                output.Remove(output.Length - separator.Length, separator.Length);
            }

            return output.ToString();
        }
    }
}
