// Stand-in for the Infragistics WinForms controls (a commercial library that no registry here serves).
// Only the types and members the DorraNex client (DormeRa.SyncClient) uses, built on plain WinForms.
// This file: Infragistics.Win (Appearance and the shared enums), AppStyling, UltraWinForm, UltraWinScrollBar.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum UIElementBorderStyle { Default, None, Solid, Dotted }

    public enum GradientStyle { Default, Vertical, Horizontal, Elliptical }

    public enum GradientAlignment { Default, Element }

    public enum HeaderStyle { Default, WindowsXPCommand }

    public enum TextTrimming { Default, EllipsisCharacter }

    public enum EmbeddableElementDisplayStyle { Default, Office2010 }

    /// <summary>Font settings of an <see cref="Appearance"/>; empty values keep the control's own font.</summary>
    public class FontData
    {
        internal FontData() { }

        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public string BoldAsString { get; set; }
        public string ItalicAsString { get; set; }
        public string UnderlineAsString { get; set; }
        public string StrikeoutAsString { get; set; }

        internal bool IsEmpty => string.IsNullOrEmpty(Name) && SizeInPoints <= 0 && BoldAsString == null && ItalicAsString == null && UnderlineAsString == null && StrikeoutAsString == null;

        internal Font Apply(Font font)
        {
            if (IsEmpty)
                return font;
            FontStyle style = font.Style;
            style = Flag(style, FontStyle.Bold, BoldAsString);
            style = Flag(style, FontStyle.Italic, ItalicAsString);
            style = Flag(style, FontStyle.Underline, UnderlineAsString);
            style = Flag(style, FontStyle.Strikeout, StrikeoutAsString);
            return new Font(string.IsNullOrEmpty(Name) ? font.FontFamily.Name : Name, SizeInPoints > 0 ? SizeInPoints : font.SizeInPoints, style, GraphicsUnit.Point);
        }

        private static FontStyle Flag(FontStyle style, FontStyle flag, string value)
        {
            if (bool.TryParse(value, out bool on))
                return on ? style | flag : style & ~flag;
            return style;
        }
    }

    /// <summary>Colours, font and alignment that a control applies where WinForms has the same property; the rest is kept.</summary>
    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public FontData FontData { get; } = new FontData();
        public string TextHAlignAsString { get; set; }
        public string TextVAlignAsString { get; set; }
        public TextTrimming TextTrimming { get; set; }

        internal ContentAlignment Align(ContentAlignment current)
        {
            int bits = (int)current;
            // ContentAlignment: Top* = 0x1/0x2/0x4, Middle* = 0x10/0x20/0x40, Bottom* = 0x100/0x200/0x400.
            int col = (bits & 0x111) != 0 ? 0 : (bits & 0x222) != 0 ? 1 : 2;
            int row = (bits & 0x7) != 0 ? 0 : (bits & 0x70) != 0 ? 1 : 2;
            switch (TextHAlignAsString)
            {
                case "Left": col = 0; break;
                case "Center": col = 1; break;
                case "Right": col = 2; break;
            }
            switch (TextVAlignAsString)
            {
                case "Top": row = 0; break;
                case "Middle": row = 1; break;
                case "Bottom": row = 2; break;
            }
            return (ContentAlignment)((1 << col) << (4 * row));
        }

        /// <summary>Applies the settings WinForms shares to <paramref name="control"/>.</summary>
        internal void ApplyTo(Control control)
        {
            if (!BackColor.IsEmpty)
            {
                try { control.BackColor = BackColor; }
                catch (ArgumentException) { } // controls that cannot show a transparent background keep theirs
            }
            if (!ForeColor.IsEmpty)
                control.ForeColor = ForeColor;
            if (!FontData.IsEmpty)
                control.Font = FontData.Apply(control.Font);
            if (TextHAlignAsString == null && TextVAlignAsString == null)
                return;
            switch (control)
            {
                case Label label: label.TextAlign = Align(label.TextAlign); break;
                case ButtonBase button: button.TextAlign = Align(button.TextAlign); break;
                case TextBox box:
                    box.TextAlign = TextHAlignAsString == "Right" ? HorizontalAlignment.Right : TextHAlignAsString == "Center" ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                    break;
            }
        }
    }
}

namespace Infragistics.Shared
{
    /// <summary>Cell values as the data source and the grid store, sort and group them.</summary>
    internal static class Values
    {
        /// <summary>Stores a value as the column's type (null and DBNull stay null).</summary>
        internal static object Convert(object value, Type type)
        {
            if (value == null || value is DBNull)
                return null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            return target.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }

        /// <summary>Orders empty values first, then by the values' own order, else by their text.</summary>
        internal static int Compare(object a, object b)
        {
            a = a is DBNull ? null : a;
            b = b is DBNull ? null : b;
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable comparable)
                return comparable.CompareTo(b);
            return string.Compare(System.Convert.ToString(a, CultureInfo.CurrentCulture), System.Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }
    }
}

namespace Infragistics.Win.AppStyling
{
    /// <summary>Application style library: the loaded style document is kept for the session.</summary>
    public static class StyleManager
    {
        internal static XmlDocument Style { get; private set; }

        /// <summary>Reads a style library (an XML document). A missing stream loads nothing.</summary>
        public static void Load(Stream stream)
        {
            if (stream == null)
                return;
            var document = new XmlDocument();
            document.Load(stream);
            Style = document;
        }
    }
}

namespace Infragistics.Win.UltraWinScrollBar
{
    public enum ScrollBarDisplayStyle { Default, Never }
}

namespace Infragistics.Win.UltraWinForm
{
    public enum DockedPosition { Left, Right, Top, Bottom }

    /// <summary>Form manager: links a form to the dock areas that frame it.</summary>
    public class UltraFormManager : Component, ISupportInitialize
    {
        private Form _form;

        public UltraFormManager(IContainer container) => container?.Add(this);

        public Form Form
        {
            get => _form;
            set
            {
                if (_form != null)
                    _form.TextChanged -= FormTextChanged;
                _form = value;
                if (_form != null)
                    _form.TextChanged += FormTextChanged;
            }
        }

        internal event EventHandler Changed;

        private void FormTextChanged(object sender, EventArgs e) => Changed?.Invoke(this, e);

        public void BeginInit() { }

        public void EndInit() => Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A strip docked on one side of the form; the top one shows the form's caption.</summary>
    public class UltraFormDockArea : Control
    {
        private DockedPosition _position;
        private UltraFormManager _manager;

        public UltraFormDockArea() => SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);

        public DockedPosition DockedPosition
        {
            get => _position;
            set
            {
                _position = value;
                Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right : value == DockedPosition.Top ? DockStyle.Top : DockStyle.Bottom;
            }
        }

        public UltraFormManager FormManager
        {
            get => _manager;
            set
            {
                if (_manager != null)
                    _manager.Changed -= ManagerChanged;
                _manager = value;
                if (_manager != null)
                    _manager.Changed += ManagerChanged;
                Invalidate();
            }
        }

        public int InitialResizeAreaExtent { get; set; }

        private void ManagerChanged(object sender, EventArgs e) => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Form form = _manager?.Form;
            if (_position != DockedPosition.Top || form == null)
                return;
            TextRenderer.DrawText(e.Graphics, form.Text, Font, new Rectangle(6, 0, Width - 12, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
