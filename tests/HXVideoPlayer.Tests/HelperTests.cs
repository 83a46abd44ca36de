/*
 * Checks that radii of 10 clip the corners of a 100×50 panel, and that a null array, a short array
 * or a negative radius leaves the panel's existing Region object in place.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace HXVideoPlayer.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CreateRoundRectControl_CutsCorners_BadRadiusLeavesRegion()
        {
            using (Panel panel = new Panel { Size = new Size(100, 50) })
            {
                Helper.CreateRoundRectControl(panel, new[] { 10, 10, 10, 10 }, 5);
                Region region = panel.Region;
                // (1,1) lies outside the radius-10 corner arc, while (10,1) on the top edge lies
                // past where the arc ends.
                Assert.False(region.IsVisible(1, 1));
                Assert.False(region.IsVisible(98, 48));
                Assert.True(region.IsVisible(50, 25));
                Assert.True(region.IsVisible(10, 1));

                foreach (int[] radius in new[] { null, new[] { 1, 2, 3 }, new[] { 1, -1, 1, 1 } })
                {
                    Helper.CreateRoundRectControl(panel, radius, 20);
                    Assert.Same(region, panel.Region);
                }
            }
        }
    }
}
