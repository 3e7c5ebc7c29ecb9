/*
 * Builds a panel holding two text boxes and a button, gives UIStateController named states over
 * those controls, and prints the controls after each state change; the last change is a complex
 * state made of two others. It then binds a Customer's Name and Address.City to the text boxes
 * with ObjectBinderItem and prints what happens when values are copied to the controls, back to
 * the object, and then from a null city.
 */
using System;
using System.Windows.Forms;
using BraveVia;

namespace BraveViaExample
{
    /// <summary>
    /// Switches controls through UIStateController states and copies values between an object and
    /// controls with ObjectBinderItem, printing what each step did.
    /// </summary>
    static class Program
    {
        class Address { public string City { get; set; } }
        class Customer
        {
            /// <summary>
            /// The constructor creates the Address so that the path Address.City has an object to
            /// reach, and so that the initializer in Main can fill City in place.
            /// </summary>
            public Customer() { Address = new Address(); }
            public string Name { get; set; }
            public Address Address { get; set; }
        }

        class UpperCaseConverter : ValueConverter
        {
            public override object Convert(object value) { return value.ToString().ToUpper(); }
            public override object GetDefaultValue() { return "(none)"; }
        }

        static void Main()
        {
            var panel = new Panel { Text = "Ready" };
            var name = new TextBox();
            var city = new TextBox();
            var save = new Button { Text = "Save" };
            panel.Controls.AddRange(new Control[] { name, city, save });

            var ui = new UIStateController();
            ui.AddState("edit", "Enabled", true, name, city, save);
            ui.AddState("view", "Enabled", false, name, city, save);
            // Parent.Text, read from the button, leads to the panel, which AddRange made the
            // button's parent; the print after GoToComplexState reads panel.Text.
            ui.AddState("busy", "Parent.Text", "Busy", save);
            ui.AddComplexItem("saving", "view", "busy");
            ui.GoToState("view");
            Console.WriteLine("state view: name.Enabled={0} save.Enabled={1}", name.Enabled, save.Enabled);
            ui.GoToState("edit");
            Console.WriteLine("state edit: name.Enabled={0} save.Enabled={1}", name.Enabled, save.Enabled);
            ui.GoToComplexState("saving");
            Console.WriteLine("complex state saving: save.Enabled={0} panel.Text={1}", save.Enabled, panel.Text);

            // Address = { City = ... } has no new, so it sets City on the Address that the
            // constructor already made.
            var customer = new Customer { Name = "Ivanov", Address = { City = "Moscow" } };
            var nameBinder = new ObjectBinderItem { Source = customer, SourceProperty = "Name", Target = name, TargetProperty = "Text" };
            var cityBinder = new ObjectBinderItem { Source = customer, SourceProperty = "Address.City", Target = city, TargetProperty = "Text", Converter = new UpperCaseConverter() };
            nameBinder.UpdateTarget();
            cityBinder.UpdateTarget();
            Console.WriteLine("object to controls: name.Text={0} city.Text={1} (through the converter)", name.Text, city.Text);

            name.Text = "Petrov";
            nameBinder.UpdateSource();
            Console.WriteLine("controls to object: customer.Name={0}", customer.Name);

            customer.Address.City = null;
            cityBinder.UpdateTarget();
            Console.WriteLine("null source: city.Text={0} (the converter's default)", city.Text);
        }
    }
}
