using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenroRia
{
    /// <summary>
    /// A combo box that draws each item with its image from ImageList, then its text.
    /// </summary>
    public class ComboBoxImages : ComboBox
    {
        // --------------------------------------------------------------
        /// <summary>
        /// Creates the combo box with an empty image list.
        /// </summary>
        public ComboBoxImages()
        {
            _ImageList = new ImageList();
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The images that the items name by their image index.
        /// </summary>
        public ImageList ImageList
        {
            get { return _ImageList; }
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Draws the item's background, its image and its text.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                int iTextLeft = e.Bounds.Left;
                ComboBoxImagesItem oItem = Items[e.Index] as ComboBoxImagesItem;
                if (oItem != null && oItem.ImageIndex >= 0 && oItem.ImageIndex < _ImageList.Images.Count)
                {
                    _ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, oItem.ImageIndex);
                    iTextLeft += _ImageList.ImageSize.Width;
                }
                using (Brush oBrush = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, oBrush, iTextLeft, e.Bounds.Top);
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
        // --------------------------------------------------------------
        private ImageList _ImageList;
    }
}
