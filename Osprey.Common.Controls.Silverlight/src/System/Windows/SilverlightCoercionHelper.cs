/*
 * An attribute that names a coercion method on a public static DependencyProperty field, with
 * static helpers that forward to FrameworkPropertyMetadata. Marked properties are associated with
 * their methods only once InitializeTypeForValueCoercion has been run for their type.
 */
using System.Linq;
using System.Reflection;

namespace System.Windows
{
  [AttributeUsage(AttributeTargets.Field)]
  public class SilverlightCoercionHelper : Attribute
  {
    public SilverlightCoercionHelper(string methodName) => MethodName = methodName;

    public string MethodName { get; private set; }

    public static void CoerceValue(DependencyObject d, DependencyProperty dp) => FrameworkPropertyMetadata.DoExplicitCoercion(d, dp);

    public static void InitializeTypeForValueCoercion(Type type)
    {
      // Only public static fields that carry this attribute directly and hold a DependencyProperty
      // are registered. Inherited attributes are not examined.
      foreach (System.Reflection.FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public))
      {
        if (field.GetCustomAttributes(typeof(SilverlightCoercionHelper), false).FirstOrDefault() is SilverlightCoercionHelper customAttribute && field.GetValue(null) is DependencyProperty valueProperty)
          FrameworkPropertyMetadata.AssociatePropertyWithCoercionMethod(valueProperty, type, customAttribute.MethodName);
      }
    }
  }
}
