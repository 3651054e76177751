/*
 * Builds a readable name for a type, including its generic arguments. It starts from the
 * assembly-qualified name of the generic type definition and appends the arguments in angle
 * brackets, separated by commas. With recursive set, nested generic arguments are expanded the
 * same way.
 */
namespace TwoLayeredGUI.Debug
{
  using System;
  using System.Text;

  public static class GeneralDebugUtilities
  {
    #region Methods

    public static String GetFullGenericTypeName(this Type type)
    {
      return GetFullGenericTypeName(type, true);
    }

    public static String GetFullGenericTypeName(this Type type, Boolean recursive)
    {
      if (type == null)
      {
        throw new ArgumentNullException("type");
      }

      // The definition's name is used, not the closed type's, so its arguments appear only once,
      // inside the angle brackets. Generic parameters have no assembly-qualified name, so they
      // fall back to the plain Name.
      StringBuilder sb = new StringBuilder(
        (type.IsGenericType ? type.GetGenericTypeDefinition() : type).AssemblyQualifiedName ?? type.Name);

      Type[] genericArguments = type.GetGenericArguments();
      if (genericArguments.Length > 0)
      {
        sb.Append("<");

        for (Int32 i = 0; i < genericArguments.Length; ++i)
        {
          if (i > 0)
          {
            sb.Append(",");
          }

          // Open generic parameters are wrapped in brackets, so an unbound T appears as [T].
          if (genericArguments[i].IsGenericParameter)
          {
            sb.Append("[");
          }

          if (recursive)
          {
            sb.Append(GetFullGenericTypeName(genericArguments[i], true));
          }
          else
          {
            sb.Append(genericArguments[i].AssemblyQualifiedName ?? genericArguments[i].Name);
          }

          if (genericArguments[i].IsGenericParameter)
          {
            sb.Append("]");
          }
        }

        sb.Append(">");
      }

      return sb.ToString();
    }

    #endregion
  }
}
