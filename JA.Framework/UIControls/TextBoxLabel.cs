/*
 * Wraps a TextBox as the editor of a CaptionedControl, passing most properties straight through to
 * the inner box. Position and Multiline also call PerformLayout, so the base class re-places the
 * caption and the box at once. The base reads the caption placement as an int through
 * PositionValue and gives the box its area through ArrangeEditor. Text reads and writes the box's
 * text, and the box's TextChanged is raised again as this control's own TextChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.Resources.Utils;

namespace JA.Framework.UIControls
{
    /// <summary>Where the caption of a TextBoxLabel sits: Left/Horizontal beside, Right after, Top/Vertical above.</summary>
    public enum TextBoxPosition { Left, Right, Top, Horizontal = 4, Vertical }

    /// <summary>A caption and a text box.</summary>
    public class TextBoxLabel : CaptionedControl
    {
        private readonly TextBox _textBox = new TextBox();
        private TextBoxPosition _position = TextBoxPosition.Left;

        public TextBoxLabel()
        {
            _textBox.TextChanged += TextBox_TextChanged;
            AddEditor(_textBox);
            Size = new Size(200, 20);
        }

        public TextBoxPosition Position
        {
            get { return _position; }
            // Without PerformLayout, the caption would stay where it was until some other layout
            // pass.
            set { _position = value; PerformLayout(); }
        }

        public bool HideSelection
        {
            get { return _textBox.HideSelection; }
            set { _textBox.HideSelection = value; }
        }

        public int MaxLength
        {
            get { return _textBox.MaxLength; }
            set { _textBox.MaxLength = value; }
        }

        public bool Multiline
        {
            get { return _textBox.Multiline; }
            // Switching Multiline changes how the box sizes itself, so the layout is redone here
            // too.
            set { _textBox.Multiline = value; PerformLayout(); }
        }

        public char PasswordChar
        {
            get { return _textBox.PasswordChar; }
            set { _textBox.PasswordChar = value; }
        }

        public bool ReadOnly
        {
            get { return _textBox.ReadOnly; }
            set { _textBox.ReadOnly = value; }
        }

        public ScrollBars ScrollBars
        {
            get { return _textBox.ScrollBars; }
            set { _textBox.ScrollBars = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _textBox.TextAlign; }
            set { _textBox.TextAlign = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return _textBox.UseSystemPasswordChar; }
            set { _textBox.UseSystemPasswordChar = value; }
        }

        public bool WordWrap
        {
            get { return _textBox.WordWrap; }
            set { _textBox.WordWrap = value; }
        }

        /// <summary>The text of the box.</summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return _textBox.Text; }
            // Setting the text programmatically also fires the box's TextChanged, and so this
            // control's TextChanged, through the handler below.
            set { _textBox.Text = value; }
        }

        protected override int PositionValue
        {
            // The enum is cast to its number, for example Top gives 2 and Vertical gives 5.
            get { return (int)_position; }
        }

        protected override void ArrangeEditor(Rectangle bounds)
        {
            _textBox.Bounds = bounds;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // The same event args are passed on, so handlers attached to this control see edits
            // made in the inner box.
            OnTextChanged(e);
        }
    }
}
