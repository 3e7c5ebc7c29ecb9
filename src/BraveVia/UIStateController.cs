/*
 * Keeps named UI states and named groups of states. A state is one value pushed into one property
 * of a set of controls. AddState builds a UISCItem holding one UISStateItem per control, and each
 * UISStateItem resolves its property path once, when it is created. GoToState writes the state's
 * value into every bound property, and GoToComplexState applies the states of a group one after
 * another, in the order they were given. State and group names are matched case-insensitively
 * through ToLower.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BraveVia
{
    public class UIStateController
    {
        /// <summary>
        /// Throws when a state of the same name, in any letter case, already exists. A state with
        /// no controls is still added and does nothing when applied.
        /// </summary>
        public void AddState(string name, string propertyName, object state_value, params object[] controls)
        {
            if (this.IsStateExists(name))
                throw new ArgumentException("The state with specified name already exists.");

            UISCItem st_item = new UISCItem(name, state_value);

            if (controls != null && controls.Length > 0)
            {
                foreach (object o in controls)
                {
                    UISStateItem item = new UISStateItem(o, propertyName);
                    st_item.Items.Add(item);
                }
            }

            this.Items.Add(st_item);
        }

        /// <summary>
        /// Every listed state must already exist when the group is added, so states have to be
        /// added first. The same state may be listed twice.
        /// </summary>
        public void AddComplexItem(string name, params string[] names)
        {
            if (names == null || names.Length == 0)
                throw new ArgumentException("names");

            foreach (string item in names)
            {
                if (!this.IsStateExists(item))
                    throw new ArgumentException("The state with specified name does not exist.");
            }
            foreach (UISComplexItem item in this._complex_items)
            {
                if (item.StateName.ToLower() == name.ToLower())
                {
                    throw new ArgumentException("The complex state with specified name already exists.");
                }
            }
            this._complex_items.Add(new UISComplexItem(name, names));
        }

        protected bool IsStateExists(string name)
        {
            foreach (UISCItem item in this.Items)
            {
                if (item.StateName.ToLower() == name.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An unknown name does nothing. When two listed states set the same property, the later
        /// one in the list wins, because the states run in order.
        /// </summary>
        public void GoToComplexState(string name)
        {
            foreach (UISComplexItem item in this._complex_items)
            {
                if (item.StateName.ToLower() == name.ToLower())
                {
                    foreach (string st_name in item.Items)
                        this.GoToState(st_name);
                }
            }
        }

        /// <summary>
        /// Applies every state whose name matches; an unknown name is ignored without error.
        /// </summary>
        public void GoToState(string name)
        {
            foreach (UISCItem item in this.Items)
            {
                if (item.StateName.ToLower() == name.ToLower())
                {
                    item.SetState();
                }
            }
        }

        /// <summary>
        /// This is the live list, so items added to it directly bypass AddState's duplicate check.
        /// </summary>
        public List<UISCItem> Items
        {
            get
            {
                return _items;
            }
        }
        private List<UISCItem> _items = new List<UISCItem>();
        private List<UISComplexItem> _complex_items = new List<UISComplexItem>();
    }

    public class UISComplexItem
    {
        public UISComplexItem(string name, params string[] names)
        {
            _name = name;
            _items.AddRange(names);
        }

        public string StateName
        {
            get
            {
                return this._name;
            }
        }
        private string _name;

        public List<string> Items
        {
            get
            {
                return _items;
            }
        }
        private List<string> _items = new List<string>();
    }

    public class UISCItem
    {
        public UISCItem(string name, object state_value)
        {
            _state_name = name;
            _state_object_value = state_value;
        }

        public void SetState()
        {
            foreach (UISStateItem item in Items)
            {
                item.SetState(this.StateValue);
            }
        }

        public object StateValue
        {
            get
            {
                return this._state_object_value;
            }
        }
        private object _state_object_value;

        public string StateName
        {
            get
            {
                return this._state_name;
            }
        }
        private string _state_name;

        public List<UISStateItem> Items
        {
            get
            {
                return _items;
            }
        }
        private List<UISStateItem> _items = new List<UISStateItem>();
    }

    public class UISStateItem
    {
        private object _control;
        private PropertyInfo _property;
        private string _propertyName;

        /// <summary>
        /// The path is resolved here rather than in SetState. For "Font.Size", _control ends as
        /// control.Font and _property as Size, so a Font object the control gets later is not seen
        /// by this item. Only public properties are searched, and a null control throws when
        /// GetType is called on it.
        /// </summary>
        public UISStateItem(object control, string propertyName)
        {
            _propertyName = propertyName;
            _control = control;
            if (propertyName.Contains("."))
            {
                string[] paths = propertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (paths != null && paths.Length > 0)
                {
                    Type type = control.GetType();
                    PropertyInfo[] properties = null;

                    for (int i = 0; i < paths.Length; i++)
                    {
                        if (type != null)
                        {
                            try
                            {
                                _property = type.GetProperty(paths[i]);
                            }
                            catch
                            {
                                properties = type.GetProperties();
                                var found_props = properties.Where(prop => prop.Name.ToLower() == paths[i].ToLower() && prop.DeclaringType == type);
                                _property = found_props.Count() > 0 ? found_props.First() : null;
                            }
                        }

                        // An unresolved segment leaves _property or _control null, which SetState
                        // treats as nothing to do.
                        type = _property != null ? _property.PropertyType : null;
                        if (i < paths.Length - 1)
                        {
                            _control = _property != null ? _property.GetValue(_control, null) : null;
                        }
                    }
                }
            }
            else
                _property = control.GetType().GetProperty(_propertyName);
        }

        /// <summary>
        /// The value is stored as given, without conversion; a value of the wrong type makes
        /// SetValue throw.
        /// </summary>
        public void SetState(object value)
        {
            if (_property == null || _control == null)
                return;
            
            
            _property.SetValue(_control, value, null);
        }
    }
}
