/*
 * Offers reflection and string helpers: attribute lookup filtered by type, extraction of the
 * member a lambda selects, and joining a sequence with a separator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Linq.Expressions;

namespace Osprey.Common.DataContracts.Extensions
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// OfType keeps only attributes assignable to T, so T may be an interface or a base type.
        /// </summary>
        public static IEnumerable<T> GetAttributes<T>(this MemberInfo member, bool inherit)
        {
            return Attribute.GetCustomAttributes(member, inherit).OfType<T>();
        }

        /// <summary>
        /// Gets the MemberInfo from an expression <![CDATA[Expression<Func<MyClass, MyClassField>>]]>
        /// </summary>
        /// <param name="expression"><![CDATA[Expression<Func<ProductDetail, ProductDetailDto>>]]></param>
        /// <returns>the MemberInfo of the expression</returns>
        public static MemberInfo GetMemberInfo(this Expression expression)
        {
            // Throws InvalidCastException unless the expression is a lambda whose body is a member
            // access, optionally wrapped in one conversion.
            var lambda = (LambdaExpression)expression;

            MemberExpression memberExpression;
            // A unary node appears when a value-type member is converted, as in x => (object)x.Id;
            // its operand holds the member.
            if (lambda.Body is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)(lambda.Body);
                memberExpression = (MemberExpression)(unaryExpression.Operand);
            }
            else
            {
                memberExpression = (MemberExpression)(lambda.Body);
            }

            return memberExpression.Member;
        }

        public static string Concat<T>(this IEnumerable<T> vals, string separator)
        {
            var result = new StringBuilder("");
            // Each item is followed by the separator, and the last separator is removed
            // afterwards: 1, 2, 3 with ", " builds "1, 2, 3, " and then "1, 2, 3". An empty
            // sequence returns an empty string.
            foreach (var obj in vals)
            {
                result.Append(obj);
                result.Append(separator);
            }
            if (result.Length > 0)
            {
                result.Remove(result.Length - separator.Length, separator.Length);
            }
            return result.ToString();
        }

        /// <summary>
        /// Same joining as the generic overload, for sequences that are not typed.
        /// </summary>
        public static string Concat(this IEnumerable vals, string separator)
        {
            var result = new StringBuilder("");
            foreach (var obj in vals)
            {
                result.Append(obj);
                result.Append(separator);
            }
            if (result.Length > 0)
            {
                result.Remove(result.Length - separator.Length, separator.Length);
            }
            return result.ToString();
        }
    }
}
