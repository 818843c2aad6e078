/*
 * Renders one combo box item onto a bitmap and checks, by pixel colour, that ComboBoxImages draws
 * the item's image at its left edge and its text to the right of it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;

namespace FenroRia.Tests
{
    /// <summary>
    /// The game and mode lists draw each entry with its icon.
    /// </summary>
    [TestFixture]
    public class ComboBoxImagesTests
    {
        [Test]
        public void AnItemIsDrawnWithItsImageThenItsText()
        {
            using (ComboBoxImages ddlList = new ComboBoxImages())
            using (Bitmap oIcon = new Bitmap(16, 16))
            using (Bitmap oCanvas = new Bitmap(200, 20))
            using (Graphics g = Graphics.FromImage(oCanvas))
            {
                g.Clear(Color.White);
                using (Graphics gIcon = Graphics.FromImage(oIcon))
                {
                    gIcon.Clear(Color.Red);
                }
                ddlList.ImageList.Images.Add(oIcon);
                ddlList.Items.Add(new ComboBoxImagesItem(" Eaxia Online", 0));
                ddlList.ForeColor = Color.Black;

                // OnDrawItem is protected, so it is reached through TestSupport.Call. Black on
                // white, with the bounds at 0,0, lets the pixels below be read directly.
                TestSupport.Call(ddlList, "OnDrawItem", new DrawItemEventArgs(g, ddlList.Font, new Rectangle(0, 0, 200, 20),
                                                                             0, DrawItemState.None, Color.Black, Color.White));

                // The default ImageList size is 16 by 16, so (8,8) lies mid-icon. The text starts
                // 16 pixels right of the bounds' left edge, hence the scan from x 17.
                Color cIcon = oCanvas.GetPixel(8, 8);
                Assert.IsTrue(cIcon.R > 200 && cIcon.G < 60 && cIcon.B < 60, "icon at the item's left: " + cIcon);
                bool bText = false;
                for (int x = 17; x < 200 && !bText; x++)
                {
                    for (int y = 0; y < 20 && !bText; y++)
                    {
                        bText = oCanvas.GetPixel(x, y).GetBrightness() < 0.5f;
                    }
                }
                Assert.IsTrue(bText, "text beside the icon");
            }
        }
    }
}
