/*
 * Checks how ObjectBinderItem copies a value along a dotted property path between two objects, in
 * both directions, using small nested classes as source and target.
 */
using System.Windows.Forms;
using BraveVia;
using Xunit;

namespace privedex.Tests
{
    public class ObjectBinderItemTests
    {
        class Country { public string Name { get; set; } }
        class Address { public string City { get; set; } public Country Country { get; set; } }
        class Customer { public string Name { get; set; } public Address Address { get; set; } }
        class Holder { public string Text { get; set; } }

        [Fact]
        public void NullOnAPathIsNoValueAndNoPlaceToWrite()
        {
            var box = new TextBox { Text = "old" };
            // Customer.Address is null, so the path stops at its first step and the text box
            // receives the empty string, overwriting "old".
            new ObjectBinderItem { Source = new Customer(), SourceProperty = "Address.Country.Name", Target = box, TargetProperty = "Text" }.UpdateTarget();
            Assert.Equal("", box.Text);

            var customer = new Customer();
            // Writing into Address.City with Address null leaves Address null, so the binder does
            // not create the missing object on the way.
            new ObjectBinderItem { Source = new Holder { Text = "Moscow" }, SourceProperty = "Text", Target = customer, TargetProperty = "Address.City" }.UpdateTarget();
            Assert.Null(customer.Address);
        }

        [Fact]
        public void UpdateSourceResetsTheSourceWhenTheTargetHoldsNull()
        {
            var customer = new Customer { Name = "Ivanov" };
            var holder = new Holder();
            // UpdateSource copies from target back to source. A null target value becomes the
            // empty string in Name, and the target itself stays null.
            new ObjectBinderItem { Source = customer, SourceProperty = "Name", Target = holder, TargetProperty = "Text" }.UpdateSource();
            Assert.Equal("", customer.Name);
            Assert.Null(holder.Text);
        }
    }
}
