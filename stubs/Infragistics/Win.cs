// Stand-in for the Infragistics WinForms controls (Infragistics.Win): appearances, the shared enums,
// value lists (bindable to a ComboBox) and the style-library loader.
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, False, True }
    public enum GradientAlignment { Element }
    public enum GradientStyle { Elliptical, Vertical }
    public enum HAlign { Center }
    public enum HeaderStyle { WindowsXPCommand }
    public enum TextRenderingMode { GDI }
    public enum TextTrimming { EllipsisCharacter }
    public enum ToolTipImage { Default }
    public enum UIElementBorderStyle { Dotted, Solid }
    public enum VAlign { Middle }

    // ForeColor, Image and ImageBackground are drawn by the control owning the appearance; Changed tells it to repaint.
    public class Appearance
    {
        private Color foreColor;
        private object image;
        private System.Drawing.Image imageBackground;
        internal Action Changed;

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public string TextHAlignAsString { get; set; }
        public TextTrimming TextTrimming { get; set; }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Changed?.Invoke(); }
        }

        public object Image
        {
            get { return image; }
            set { image = value; Changed?.Invoke(); }
        }

        public System.Drawing.Image ImageBackground
        {
            get { return imageBackground; }
            set { imageBackground = value; Changed?.Invoke(); }
        }
    }

    public class ValueList
    {
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();

        public ValueList Clone()
        {
            ValueList copy = new ValueList();
            foreach (ValueListItem item in ValueListItems)
                copy.ValueListItems.Add(item.DataValue);
            return copy;
        }
    }

    // An IList, so it can be a ComboBox DataSource; each item shows the text of its data value.
    public class ValueListItemsCollection : CollectionBase
    {
        public void Add(object dataValue)
        {
            List.Add(new ValueListItem(dataValue));
        }
    }

    public class ValueListItem
    {
        internal ValueListItem(object dataValue)
        {
            DataValue = dataValue;
        }

        internal object DataValue { get; }

        public override string ToString()
        {
            return DataValue == null ? string.Empty : DataValue.ToString();
        }
    }
}

namespace Infragistics.Win.AppStyling
{
    // Style libraries only change looks; a missing file throws as the callers expect.
    public static class StyleManager
    {
        public static void Load(string fileName, bool cacheFile, string styleLibraryName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Style library not found.", fileName);
        }
    }
}
