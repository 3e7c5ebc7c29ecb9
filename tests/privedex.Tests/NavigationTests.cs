/*
 * Drives the navigation page, where a run collects a requested number of position fixes into
 * _coords and fills the statistic labels. The tests recompute those statistics from the points.
 * Run waits for the start button to turn disabled and then enabled again, marking the start and
 * the end of a run. Also covered are loss of fix, stopping early, saving and reloading results
 * through the file dialog, and the Gauss-Krüger projection of Coord.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace privedex.Tests
{
    public class NavigationTests
    {
        private static TestForm Run(string device, int count)
        {
            using (StandIn.Device(device))
            {
                var form = new TestForm();
                form.Show();
                form.Field<TabControl>("tabControl1").SelectedIndex = 2;
                form.Field<NumericUpDown>("numCount").Value = count;
                form.Field<Button>("_btn_nav_start").PerformClick();
                // Waiting first for the button to turn disabled proves the run has started.
                // Waiting only for enabled could pass at once, before any point is collected.
                Assert.True(StandIn.WaitFor(() => !form.Field<Button>("_btn_nav_start").Enabled, 10));
                Assert.True(StandIn.WaitFor(() => form.Field<Button>("_btn_nav_start").Enabled, 60));
                Assert.Empty(form.Errors);
                return form;
            }
        }

        private static string Text(TestForm form, string label)
        {
            return form.Field<Label>(label).Text;
        }

        [Fact]
        public void StatisticsMatchTheCollectedPoints()
        {
            using (var form = Run("--noise 3", 5))
            {
                var coords = form.Field<List<Coord>>("_coords");
                var truth = form.Field<Coord>("_nav_true_value");
                Assert.Equal(5, coords.Count);
                Assert.Equal("Успешно", Text(form, "_res3"));
                Assert.Equal("NKM0000000000042", Text(form, "_res1"));
                // The mean latitude must lie within 0.0002 of the point used in
                // GaussKrugerOfAKnownPoint.
                Assert.InRange(coords.Average(c => c.B), 55.81562495 - 0.0002, 55.81562495 + 0.0002);
                // Labels show values formatted with G5, so formatting the recomputed mean the same
                // way proves the label holds the mean of exactly these points.
                Assert.Equal(coords.Average(c => c.B).ToString("G5"), Text(form, "midB"));
                Assert.Equal(coords.Average(c => c.H).ToString("G5"), Text(form, "midH"));
                double dx = coords.Average(c => c.x) - truth.x;
                // deltaX is the mean projected x minus the true value's x.
                Assert.Equal(dx.ToString("G5"), Text(form, "deltaX"));
                double mean = coords.Average(c => c.y);
                // This is the sample standard deviation: with 5 points, the sum of squared
                // deviations is divided by 4.
                double sigma = Math.Sqrt(coords.Sum(c => (c.y - mean) * (c.y - mean)) / (coords.Count - 1));
                Assert.Equal(sigma.ToString("G5"), Text(form, "sigmaY"));
                Assert.InRange(sigma, 0.5, 10);
            }
        }

        [Fact]
        public void LossOfFixIsCounted()
        {
            using (var form = Run("--no-fix 1 --lose-fix-after 2", 5))
            {
                // With these arguments one loss of fix is counted in _res4, and no point reaches
                // _coords.
                Assert.Equal("1", Text(form, "_res4"));
                Assert.Empty(form.Field<List<Coord>>("_coords"));
            }
        }

        [Fact]
        public void StopEndsTheRunEarly()
        {
            using (StandIn.Device())
            using (var form = new TestForm())
            {
                form.Show();
                form.Field<TabControl>("tabControl1").SelectedIndex = 2;
                form.Field<NumericUpDown>("numCount").Value = 100;
                form.Field<Button>("_btn_nav_start").PerformClick();
                Assert.True(StandIn.WaitFor(() => form.Field<List<Coord>>("_coords").Count >= 2, 30));
                form.Field<TabControl>("tabControl1").SelectedIndex = 0;
                // The page cannot be left while a run is active: selecting page 0 leaves the tab
                // control on page 2.
                Assert.Equal(2, form.Field<TabControl>("tabControl1").SelectedIndex);
                form.Field<Button>("_btn_nav_stop").PerformClick();
                Assert.True(StandIn.WaitFor(() => form.Field<Button>("_btn_nav_start").Enabled, 10));
                // Stop ends the run after only a few more points, between 2 and 5 of the 100 asked
                // for.
                Assert.InRange(form.Field<List<Coord>>("_coords").Count, 2, 5);
            }
        }

        [Fact]
        public void SavedResultsLoadBack()
        {
            // A unique temporary path keeps this file apart from any other; it is deleted at the
            // end.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            using (var form = Run("", 3))
            using (var other = new TestForm())
            {
                // AnswerFile is armed before each click because its timer answers only one dialog
                // and then stops.
                form.AnswerFile(file);
                form.Field<Button>("_btn_nav_save").PerformClick();
                Assert.True(File.Exists(file));
                other.Show();
                other.Field<TabControl>("tabControl1").SelectedIndex = 2;
                other.AnswerFile(file);
                other.Field<Button>("_btn_nav_open").PerformClick();
                Assert.Empty(other.Errors);
                // These labels and every point's x must match after loading, so both the
                // statistics and the raw points go through the file.
                foreach (var name in new[] { "_res1", "_res2", "_res3", "_res7", "midB", "midL", "sigmaX", "txtB", "txtCoordCount" })
                    Assert.Equal(Text(form, name), Text(other, name));
                Assert.Equal(form.Field<List<Coord>>("_coords").Select(c => c.x), other.Field<List<Coord>>("_coords").Select(c => c.x));
                // Save is enabled on the second form even though it never ran a measurement
                // itself.
                Assert.True(other.Field<Button>("_btn_nav_save").Enabled);

                // Well-formed XML of another shape is refused with exactly one reported error.
                File.WriteAllText(file, "<NotAReport />");
                other.AnswerFile(file);
                other.Field<Button>("_btn_nav_open").PerformClick();
                Assert.Single(other.Errors);
            }
            File.Delete(file);
        }

        [Fact]
        public void GaussKrugerOfAKnownPoint()
        {
            // PROJ (cs2cs EPSG:4284 EPSG:28407, Pulkovo 1942 / Gauss-Kruger zone 7) gives
            // x 6188983.772, y 7414560.839 for this point.
            var coord = new Coord { B = 55.81562495, L = 37.63708065, H = 198 };
            // Transform fills x, y and z from B, L and H. The 3 is the number of decimal places
            // compared, so x and y must agree to the millimetre, and the height passes through
            // unchanged.
            coord.Transform();
            Assert.Equal(6188983.772, coord.x, 3);
            Assert.Equal(7414560.839, coord.y, 3);
            Assert.Equal(198, coord.z);
        }
    }
}
