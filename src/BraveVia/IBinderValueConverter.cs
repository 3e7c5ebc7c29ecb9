namespace BraveVia
{
    /// <summary>
    /// What ObjectBinderItem asks of a converter: the value to write, and the value to reset to.
    /// </summary>
    public interface IBinderValueConverter
    {
        object Convert(object value);

        object GetDefaultValue();
    }
}
