using System.Reflection;

namespace privedex.Tests
{
    /// <summary>
    /// Reads the form's private fields, as the designer declares them.
    /// </summary>
    static class FormHelper
    {
        public static T Field<T>(this object owner, string name)
        {
            for (var type = owner.GetType(); ; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
        }
    }
}
