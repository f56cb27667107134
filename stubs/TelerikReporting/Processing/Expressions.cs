// Stand-in for Telerik Reporting's expression engine: evaluates the expressions the reports use
// ("=Fields.X", "=Parameters.X.Value", literals, and calls of public static user functions by full name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Telerik.Reporting.Processing
{
    internal sealed class ExpressionContext
    {
        public ExpressionContext(ReportParameterCollection parameters, object row) { Parameters = parameters; Row = row; }
        public ReportParameterCollection Parameters { get; }
        public object Row { get; }
        public ExpressionContext WithRow(object row) => new ExpressionContext(Parameters, row);
    }

    internal static class ExpressionEvaluator
    {
        /// <summary>A value that does not start with "=" is a literal; otherwise the expression after it is evaluated.</summary>
        public static object Evaluate(string expression, ExpressionContext context)
        {
            if (expression == null) return null;
            if (!expression.StartsWith("="))
            {
                // Embedded expressions in literal text: "Period: {Parameters.FromDate.Value}".
                return System.Text.RegularExpressions.Regex.Replace(expression, @"\{((?:Fields|Parameters)\.[^{}]+)\}",
                    m => LayoutBuilder.Format(EvaluateCore(m.Groups[1].Value, context), null));
            }
            return EvaluateCore(expression.Substring(1).Trim(), context);
        }

        private static object EvaluateCore(string e, ExpressionContext context)
        {
            while (e.StartsWith("(") && e.EndsWith(")") && MatchingParen(e, 0) == e.Length - 1)
                e = e.Substring(1, e.Length - 2).Trim();
            if (e.Length == 0) return null;
            if ((e[0] == '\'' || e[0] == '"') && e.Length >= 2 && e[e.Length - 1] == e[0]) return e.Substring(1, e.Length - 2);
            if (e.StartsWith("Fields.")) return GetField(context.Row, e.Substring(7));
            if (e.StartsWith("Parameters."))
            {
                var name = e.Substring(11);
                if (name.EndsWith(".Value")) name = name.Substring(0, name.Length - 6);
                var p = context.Parameters?.FirstOrDefault(x => x.Name == name);
                return p?.Value;
            }
            if (string.Equals(e, "True", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(e, "False", StringComparison.OrdinalIgnoreCase)) return false;
            if (long.TryParse(e, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
            if (double.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            int open = e.IndexOf('(');
            if (open > 0 && e.EndsWith(")") && MatchingParen(e, open) == e.Length - 1)
            {
                var name = e.Substring(0, open).Trim();
                var args = SplitArguments(e.Substring(open + 1, e.Length - open - 2)).Select(a => EvaluateCore(a, context)).ToArray();
                return CallFunction(name, args);
            }
            // Operators, aggregates such as Sum and built-in functions such as IIf end here with
            // an exception; Telerik's engine evaluates them.
            throw new InvalidOperationException("Expression not supported: " + e);
        }

        private static int MatchingParen(string s, int open)
        {
            int depth = 0;
            for (int i = open; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')' && --depth == 0) return i;
            }
            return -1;
        }

        private static IEnumerable<string> SplitArguments(string s)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == ',' && depth == 0) { yield return s.Substring(start, i - start).Trim(); start = i + 1; }
            }
            if (s.Trim().Length > 0) yield return s.Substring(start).Trim();
        }

        /// <summary>Calls a public static method named by "Namespace.Type.Method" from any loaded assembly.</summary>
        private static object CallFunction(string fullName, object[] args)
        {
            int dot = fullName.LastIndexOf('.');
            if (dot < 0) throw new InvalidOperationException("Unknown function: " + fullName);
            var typeName = fullName.Substring(0, dot);
            var methodName = fullName.Substring(dot + 1);
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null);
            var method = type?.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) throw new InvalidOperationException("Unknown function: " + fullName);
            var parameters = method.GetParameters();
            var converted = args.Select((a, i) => a == null ? null : Convert.ChangeType(a, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try { return method.Invoke(null, converted); }
            catch (TargetInvocationException ex) { throw ex.InnerException ?? ex; }
        }

        public static object GetField(object row, string path)
        {
            object current = row;
            foreach (var part in path.Split('.'))
            {
                if (current == null) return null;
                if (current is IDictionary<string, object> dict) { dict.TryGetValue(part, out current); continue; }
                var prop = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (prop == null) throw new InvalidOperationException("The data has no field " + part);
                current = prop.GetValue(current, null);
            }
            return current;
        }

        /// <summary>The rows of a data source: a CSV source's records, the items of a sequence, or the object itself.</summary>
        public static IEnumerable<object> Rows(object dataSource)
        {
            if (dataSource == null) return Enumerable.Empty<object>();
            if (dataSource is CsvDataSource csv) return csv.GetRows().Cast<object>().ToList();
            if (dataSource is string) return new[] { dataSource };
            if (dataSource is IEnumerable seq) return seq.Cast<object>().ToList();
            return new[] { dataSource };
        }

        public static bool Passes(IEnumerable<Filter> filters, ExpressionContext context)
        {
            foreach (var f in filters)
            {
                var left = Evaluate(f.Expression, context);
                var right = Evaluate(f.Value, context);
                int cmp = Compare(left, right);
                bool ok;
                switch (f.Operator)
                {
                    case FilterOperator.Equal: ok = cmp == 0; break;
                    case FilterOperator.NotEqual: ok = cmp != 0; break;
                    case FilterOperator.GreaterThan: ok = cmp > 0; break;
                    case FilterOperator.GreaterOrEqual: ok = cmp >= 0; break;
                    case FilterOperator.LessThan: ok = cmp < 0; break;
                    case FilterOperator.LessOrEqual: ok = cmp <= 0; break;
                    // Like, NotLike, In, NotIn, TopN and BottomN throw in this stub, unlike
                    // Telerik, which applies them.
                    default: throw new NotSupportedException("Filter operator " + f.Operator);
                }
                if (!ok) return false;
            }
            return true;
        }

        private static int Compare(object left, object right)
        {
            if (TryNumber(left, out var a) && TryNumber(right, out var b)) return a.CompareTo(b);
            return string.CompareOrdinal(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture));
        }

        public static bool TryNumber(object value, out double number)
        {
            number = 0;
            if (value == null) return false;
            if (value is DateTime dt) { number = dt.ToOADate(); return true; }
            if (value is bool || value is Enum) return false;
            if (value is string s) return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            if (value is IConvertible c) { number = c.ToDouble(CultureInfo.InvariantCulture); return true; }
            return false;
        }

        public static bool IsTrue(object value)
        {
            if (value is bool b) return b;
            if (value is string s && bool.TryParse(s, out var p)) return p;
            return value != null;
        }
    }
}
