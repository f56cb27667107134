/*
 * Small helpers for reflection, lambda expressions, cancellable waiting and time-zone conversion
 * of DateTime values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;

namespace Osprey.Common.Extensions
{
	public static class ExtensionMethods
	{
		public static IEnumerable<T> GetAttributes<T>(this MemberInfo member, bool inherit)
		{
			return Attribute.GetCustomAttributes(member, inherit).OfType<T>();
		}

		/// <summary>
		/// Expects a lambda whose body is a member access, optionally wrapped in a conversion such
		/// as the boxing added when x =&gt; x.Id returns object. Any other shape throws
		/// InvalidCastException.
		/// </summary>
		public static MemberInfo GetMemberInfo(this Expression expression)
		{
			var lambda = (LambdaExpression) expression;
			MemberExpression memberExpression;
			if (lambda.Body is UnaryExpression)
			{
				var unaryExpression = (UnaryExpression) lambda.Body;
				memberExpression = (MemberExpression) unaryExpression.Operand;
			}
			else
			{
				memberExpression = (MemberExpression) lambda.Body;
			}

			return memberExpression.Member;
		}

		/// <summary>
		/// Blocks up to timeout. Returns true if the token was cancelled first and false if the
		/// time ran out.
		/// </summary>
		public static bool Sleep(this CancellationToken token, TimeSpan timeout)
		{
			return !(WaitHandle.WaitAny(new[] {token.WaitHandle}, timeout) == WaitHandle.WaitTimeout);
		}

		/// <summary>
		/// Non-Local values are read as UTC; without a zone, the machine's zone is used.
		/// </summary>
		public static DateTime ToLocalTime(this DateTime dt, TimeZoneInfo tz)
		{
			if (dt.Kind == DateTimeKind.Local)
				return dt;
			return tz == null ? dt.ToLocalTime() : TimeZoneInfo.ConvertTimeFromUtc(dt, tz);
		}

		/// <summary>
		/// Only Unspecified values with a zone are read as times in that zone.
		/// </summary>
		public static DateTime ToUniversalTime(this DateTime dt, TimeZoneInfo tz)
		{
			if (dt.Kind == DateTimeKind.Utc) return dt;
			return tz == null || dt.Kind == DateTimeKind.Local ? dt.ToUniversalTime() : TimeZoneInfo.ConvertTimeToUtc(dt, tz);
		}
	}
}
