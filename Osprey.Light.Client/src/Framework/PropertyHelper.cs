using System;
using System.Linq.Expressions;

using Caliburn.Micro;

namespace Osprey.Light.Client.Framework
{
    public class PropertyHelper
    {
        /// <summary>
        /// Returns the member name from a lambda, e.g. () =&gt; UserName gives "UserName", so a
        /// rename is checked by the compiler.
        /// </summary>
        public static string GetPropertyName<TProperty>(Expression<Func<TProperty>> property)
        {
            var member = property.GetMemberInfo(); // use the caliburn.micro extension method to get the member
            return member.Name;
        }
    }
}
