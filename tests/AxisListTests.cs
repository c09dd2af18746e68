/*
 * Checks AxisComboBox on its own. DeleteAxisNumber(7) removes the entry with address 7, not the
 * one at index 7. Adding addresses 1 to 30 to a box that already holds address 5 should leave 30
 * entries after the text form is read and written back, and the text form itself should be
 * unchanged.
 */
using System.Linq;
using Pelrevan.CONEXPP.AppletToolBox;
using Xunit;

namespace CONEXPP.Tests
{
    /// <summary>The rules of the axis list that the applet's address lists rest on.</summary>
    public class AxisListTests
    {
        [Fact]
        public void AxesAreDeletedByAddressAndAFullListKeepsItsTextForm()
        {
            var box = new AxisComboBox();
            box.AddItem(5, "A");
            box.AddItem(7, "B");
            box.DeleteAxisNumber(7);
            Assert.Equal(new[] { "5: A" }, box.Items.Cast<object>().Select(item => item.ToString()));

            for (int address = 1; address <= 30; address++)
                box.AddItem(address, "C");
            string axes = box.SelectedAxesString;
            box.SelectedAxesString = axes;
            Assert.Equal(30, box.Items.Count);
            Assert.Equal(axes, box.SelectedAxesString);
        }
    }
}
