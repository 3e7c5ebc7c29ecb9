/*
 * Abstract base for value converters. The binder calls Convert on each copied value and
 * GetDefaultValue when the source holds null. Dispose only raises Disposed. Save and Load give a
 * converter an XML form, which is empty by default.
 */
using System;
using System.Xml.Linq;

namespace BraveVia
{
    public abstract class ValueConverter : IBinderValueConverter, System.ComponentModel.IComponent, IDisposable
    {
        public event EventHandler Disposed;

         public void Dispose()
         {
            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
         }

        /// <summary>
        /// Позволяет получить или задать сайт, присоединенный к данному экземпляру.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.ComponentModel.ISite Site
        {
            get;
            set;
        }

        public virtual XElement Save()
        {
            return new XElement("ValueConverter");
        }

        public virtual void Load(XElement root)
        {
        }

        public virtual object Convert(object value)
        {
            return null;
        }

        public virtual object ConvertBack(object value)
        {
            return null;
        }

        public abstract object GetDefaultValue();
    }

}
