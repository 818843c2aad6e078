using System;

namespace FenroRia
{
    /// <summary>
    /// An item of a ComboBoxImages: its text and the index of its image.
    /// </summary>
    public class ComboBoxImagesItem
    {
        // --------------------------------------------------------------
        /// <summary>
        /// Creates an item.
        /// </summary>
        /// <param name="sText">The text shown, exactly as given.</param>
        /// <param name="iImageIndex">The index of the item's image in the combo box's ImageList.</param>
        public ComboBoxImagesItem( string sText, int iImageIndex )
        {
            _Text = sText;
            _ImageIndex = iImageIndex;
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The index of the item's image in the combo box's ImageList.
        /// </summary>
        public int ImageIndex
        {
            get { return _ImageIndex; }
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Returns the item's text exactly as given.
        /// </summary>
        public override string ToString()
        { return _Text; }
        // --------------------------------------------------------------
        private string _Text = string.Empty;
        private int _ImageIndex = -1;
    }
}
