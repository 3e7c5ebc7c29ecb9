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
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
