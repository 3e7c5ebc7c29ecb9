/*
 * Copies one named member between two objects by reflection, in either direction. UpdateTarget and
 * UpdateSource both go through Update. Update resolves a possibly dotted path on the reading side
 * to a property, field or ExpandoObject entry and reads its value. It then resolves the path on
 * the writing side and stores the value, passing it through Converter when one is set. When the
 * value read is null, Update hands the writing side to SetDefaultValue, which resets the member to
 * a type-based default or to the converter's default. Nothing is cached, so every call resolves
 * both paths again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraveVia
{
	public class ObjectBinderItem 
	{
		/// <summary>
		/// Member path read by UpdateTarget and written by UpdateSource; it may be dotted, such as
		/// "Customer.Name", to reach a nested member.
		/// </summary>
		public string SourceProperty { get; set; }
		/// <summary>
		/// Member path on Target, in the same format as SourceProperty.
		/// </summary>
		public string TargetProperty { get; set; }
		public object SourceType { get; set; }
		public object Source { get; set; }
		public object Target { get; set; }
		/// <summary>
		/// Optional; when set, written values pass through Convert, and resets use GetDefaultValue
		/// instead of the type-based defaults.
		/// </summary>
		public ValueConverter Converter { get; set; }

        /// <summary>
        /// Resets TargetProperty on Target as if the source had held null; Source is not touched.
        /// </summary>
        public void SetDefaultValue()
        {
            SetDefaultValue(Target, TargetProperty);
        }

        /// <summary>
        /// Resets the named member of target, the destination of the copy that found no value.
        /// </summary>
        protected void SetDefaultValue(object target, string target_prop)
        {
            // Any failure below is swallowed by the empty catch, so the target is simply left
            // unchanged. This covers a path that resolves to no property, where p_i stays null,
            // and a null intermediate object.
            try
            {
                System.Reflection.PropertyInfo p_i = null;
                object object_ref = target;

                if (target_prop.Contains("."))
                {
                    string[] paths = target_prop.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    if (paths != null && paths.Length > 0)
                    {
                        Type type = target.GetType();
                        System.Reflection.PropertyInfo[] properties = null;

                        // Each step looks up a public property on the current type, and every
                        // segment except the last also moves object_ref to that property's value.
                        // After the loop p_i is the last property and object_ref is the object
                        // that owns it. For "Address.City", object_ref ends as target.Address and
                        // p_i as City.
                        for (int i = 0; i < paths.Length; i++)
                        {
                            if (type != null)
                            {
                                // If GetProperty throws, for example on an ambiguous name, the
                                // fallback takes the first case-insensitive match declared by the
                                // current type itself.
                                try
                                {
                                    p_i = type.GetProperty(paths[i]);
                                }
                                catch
                                {
                                    properties = type.GetProperties();
                                    var found_props = properties.Where(prop => prop.Name.ToLower() == paths[i].ToLower() && prop.DeclaringType == type);
                                    p_i = found_props.Count() > 0 ? found_props.First() : null;
                                }
                            }

                            // A segment that is not found sets p_i and type to null, so later
                            // segments are skipped and the null p_i makes the code below throw
                            // into the empty catch.
                            type = p_i != null ? p_i.PropertyType : null;
                            if (i < paths.Length - 1)
                            {
                                object_ref = p_i != null ? p_i.GetValue(object_ref, null) : null;
                            }
                        }
                    }
                }
                else
                {
                    // Only public properties are searched here, unlike Update, which also takes
                    // non-public members and fields; fields and ExpandoObject entries are never
                    // reset.
                    p_i = target.GetType().GetProperty(target_prop);
                }

                // A converter's default takes precedence over the type rules below and is written
                // whatever the property's type, but only through a public setter.
                if (Converter != null)
                {
                    if(p_i.GetSetMethod() != null)
                        p_i.SetValue(object_ref, Converter.GetDefaultValue(), null);

                    return;
                }

                // Without a converter only string, bool, DateTime, Image and Bitmap properties are
                // reset; a property of any other type, such as int, keeps its current value.
                if (p_i.PropertyType == typeof(string))
                {
                    if (p_i.GetSetMethod() != null)
                        p_i.SetValue(object_ref, "", null);
                }

                if (p_i.PropertyType == typeof(bool))
                {
                    if (p_i.GetSetMethod() != null)
                        p_i.SetValue(object_ref, false, null);
                }

                if (p_i.PropertyType == typeof(DateTime))
                {
                    if (p_i.GetSetMethod() != null)
                        p_i.SetValue(object_ref, DateTime.ParseExact("01.01.1753", "dd.MM.yyyy", null), null);
                }

                if (p_i.PropertyType == typeof(System.Drawing.Image))
                {
                    if (p_i.GetSetMethod() != null)
                        p_i.SetValue(object_ref, null, null);
                }

                if (p_i.PropertyType == typeof(System.Drawing.Bitmap))
                {
                    if (p_i.GetSetMethod() != null)
                        p_i.SetValue(object_ref, null, null);
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Reads member s_prop from source and writes it to member d_prop of target. Each path
        /// segment is looked up both as an instance property and as an instance field, public or
        /// not. For every segment but the last, the current object moves to that member's value.
        /// When the last name matches both a property and a field, the field's value is kept,
        /// because it is read second.
        /// </summary>
        protected void Update(object source, object target, string s_prop, string d_prop)
        {
            object value_of_source_prop = null;

            System.Reflection.PropertyInfo s_prop_info = null;
            System.Reflection.PropertyInfo d_prop_info = null;

            System.Reflection.FieldInfo s_field_info = null;
            System.Reflection.FieldInfo d_field_info = null;

            object s_o = source;
            object d_o = target;

            if (s_o != null)
            {
                if (s_prop.Contains("."))
                {
                    string[] paths = s_prop.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    if (paths != null && paths.Length > 0)
                    {
                        Type type = s_o.GetType();
                        System.Reflection.PropertyInfo[] properties = null;
                        System.Reflection.FieldInfo[] fields = null;

                        // For "Customer.Name": type starts as the source's type. At i = 0,
                        // Customer is found, type becomes its type and s_o becomes
                        // source.Customer. At i = 1, Name is found and type becomes string while
                        // s_o stays source.Customer, so the read below takes Name from it.
                        for (int i = 0; i < paths.Length; i++)
                        {
                            if (type != null)
                            {
                                // When a lookup throws, the fallback scans all members and takes
                                // the first case-insensitive match declared by the current type
                                // itself, preferring a property over a field.
                                try
                                {
                                    s_prop_info = type.GetProperty(paths[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty);
                                    s_field_info = type.GetField(paths[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);
                                }
                                catch
                                {
                                    properties = type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty);
                                    fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);

                                    var found_props = properties.Where(prop => prop.Name.ToLower() == paths[i].ToLower() && prop.DeclaringType == type);
                                    if (found_props.Count() > 0)
                                        s_prop_info = found_props.Count() > 0 ? found_props.First() : null;
                                    else
                                    {
                                        var fie = fields.Where(field => field.Name.ToLower() == paths[i].ToLower() && field.DeclaringType == type);
                                        s_field_info = fie.Count() > 0 ? fie.First() : null;
                                    }
                                }
                            }

                            type = s_prop_info != null ? s_prop_info.PropertyType : (s_field_info != null ? s_field_info.FieldType : null);
                            // A null intermediate value stops the walk; s_o stays null, nothing is
                            // read, and control reaches the reset branch at the end.
                            if (i < paths.Length - 1 && s_o != null)
                            {
                                s_o = s_prop_info != null ? s_prop_info.GetValue(s_o, null) : (s_field_info != null ? s_field_info.GetValue(s_o) : null);
                            }
                        }
                    }
                }
                else 
                {
                    s_prop_info = s_o.GetType().GetProperty(s_prop, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty);
                    s_field_info = s_o.GetType().GetField(s_prop, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);
                }

                if (s_prop_info != null && s_o != null)
                    value_of_source_prop = s_prop_info.GetValue(s_o, null);

                if (s_field_info != null && s_o != null)
                    value_of_source_prop = s_field_info.GetValue(s_o);

                // ExpandoObject keys are not reflected members, so an entry whose key equals the
                // whole s_prop string, compared case-sensitively, is read directly from the
                // dictionary.
                if (s_o is System.Dynamic.ExpandoObject && ((System.Dynamic.ExpandoObject)s_o).Where(p => p.Key == s_prop).Count() > 0)
                {
                    value_of_source_prop = ((System.Dynamic.ExpandoObject)s_o).Where(p => p.Key == s_prop).First().Value;
                }
            }

            // Only a non-null value is written; a null value, including one from a missing member
            // or a null source, goes to the reset branch.
            if (value_of_source_prop != null && d_o != null)
            {
                if (d_prop.Contains("."))
                {
                    string[] paths = d_prop.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    if (paths != null && paths.Length > 0)
                    {
                        Type type = d_o.GetType();
                        System.Reflection.PropertyInfo[] properties = null;
                        System.Reflection.FieldInfo[] fields = null;

                        for (int i = 0; i < paths.Length; i++)
                        {
                            if (type != null)
                            {
                                try
                                {
                                    d_prop_info = type.GetProperty(paths[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty);
                                    d_field_info = type.GetField(paths[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);
                                }
                                catch
                                {
                                    properties = type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty);
                                    fields = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);

                                    var found_props = properties.Where(prop => prop.Name.ToLower() == paths[i].ToLower() && prop.DeclaringType == type);
                                    if (found_props.Count() > 0)
                                        d_prop_info = found_props.Count() > 0 ? found_props.First() : null;
                                    else
                                    {
                                        var fie = fields.Where(field => field.Name.ToLower() == paths[i].ToLower() && field.DeclaringType == type);
                                        d_field_info = fie.Count() > 0 ? fie.First() : null;
                                    }
                                }
                            }

                            type = d_prop_info != null ? d_prop_info.PropertyType : (d_field_info != null ? d_field_info.FieldType : null);
                            if (i < paths.Length - 1 && d_o != null)
                            {
                                d_o = d_prop_info != null ? d_prop_info.GetValue(d_o, null) : (d_field_info != null ? d_field_info.GetValue(d_o) : null);
                            }
                        }
                    }
                }
                else
                {
                    d_prop_info = d_o.GetType().GetProperty(d_prop, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty);
                    d_field_info = d_o.GetType().GetField(d_prop, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);
                }

                // A dotted path whose intermediate object is null has nothing to write to.
                if (d_o == null)
                    return;

                // Without a converter, a property is written only when its declared type equals
                // the value's runtime type exactly, or when it is string, which stores ToString().
                // An int 5 goes into an int property as 5 and into a string property as "5". The
                // same int is not written to a long, int? or object property.
                if (Converter == null)
                {
                    if (d_prop_info != null && d_prop_info.PropertyType == value_of_source_prop.GetType())
                    {
                        // GetSetMethod() without arguments returns only a public setter, so a
                        // property with a private setter is found by the lookup but never written.
                        if (d_prop_info.GetSetMethod() != null)
                            d_prop_info.SetValue(d_o, value_of_source_prop, null);
                    }
                    else if (d_prop_info != null && d_prop_info.PropertyType == typeof(string))
                    {
                        if (d_prop_info.GetSetMethod() != null)
                            d_prop_info.SetValue(d_o, value_of_source_prop.ToString(), null);
                    }

                    // Fields are written without a setter check. An ExpandoObject entry is updated
                    // only when its key already exists, so no key is ever added.
                    if (d_field_info != null && d_field_info.FieldType == value_of_source_prop.GetType())
                    {
                        d_field_info.SetValue(d_o, value_of_source_prop);
                    }
                    else if (d_field_info != null && d_field_info.FieldType == typeof(string))
                    {
                        d_field_info.SetValue(d_o, value_of_source_prop.ToString());
                    }
                    else if (d_o is System.Dynamic.ExpandoObject && ((System.Dynamic.ExpandoObject)d_o).Where(p => p.Key == d_prop).Count() > 0)
                    {
                        ((IDictionary<string, object>)d_o)[d_prop] = value_of_source_prop;
                    }
                }
                else
                {
                    // With a converter, the converted value goes to every member found without a
                    // type check, and Convert runs once per member written. A result of the wrong
                    // type makes SetValue throw out of Update, which has no catch.
                    if (d_prop_info != null)
                    {
                        if (d_prop_info.GetSetMethod() != null)
                            d_prop_info.SetValue(d_o, Converter.Convert(value_of_source_prop), null);
                    }

                    if (d_field_info != null)
                        d_field_info.SetValue(d_o, Converter.Convert(value_of_source_prop));

                    if (d_o is System.Dynamic.ExpandoObject && ((System.Dynamic.ExpandoObject)d_o).Where(p => p.Key == d_prop).Count() > 0)
                    {
                        ((IDictionary<string, object>)d_o)[d_prop] = Converter.Convert(value_of_source_prop);
                    }
                }
            }
            else if (value_of_source_prop == null & d_o != null)
            {
                // The destination of this copy is reset: Target in UpdateTarget, Source in
                // UpdateSource.
                SetDefaultValue(target, d_prop);   
            }
        }

		public void UpdateTarget()
		{
            // Copies Source's SourceProperty into Target's TargetProperty, or resets
            // TargetProperty when the value read is null.
            Update(this.Source, this.Target, this.SourceProperty, this.TargetProperty);
		}

		public void UpdateSource()
		{
            // The same copy in reverse; Converter.Convert is applied in this direction too, and
            // ConvertBack is not called.
            Update(this.Target, this.Source, this.TargetProperty, this.SourceProperty);
		}
	}
}
