using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.Resources.Utils;

namespace JA.Framework.UIControls
{
    /// <summary>Where the caption of a TextBoxLabel sits: Left/Horizontal beside, Right after, Top/Vertical above, Bottom below.</summary>
    public enum TextBoxPosition { Left, Right, Top, Bottom, Horizontal, Vertical }

    /// <summary>A caption and a text box.</summary>
    public class TextBoxLabel : UserControl
    {
        private readonly Label _caption = CaptionLayout.NewCaption();
        private readonly TextBox _textBox = new TextBox();
        private TextBoxPosition _position = TextBoxPosition.Left;
        private int _percentageLabel = 30;
        private int _captionHeight = CaptionLayout.DefaultCaptionHeight;
        private StringTypeCast.EnumTypeValue _typeValue = StringTypeCast.EnumTypeValue.String;

        public TextBoxLabel()
        {
            _textBox.TextChanged += TextBox_TextChanged;
            Controls.Add(_textBox);
            Controls.Add(_caption);
            Size = new Size(200, 20);
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        public ContentAlignment CaptionAlignment
        {
            get { return _caption.TextAlign; }
            set { _caption.TextAlign = value; }
        }

        /// <summary>Height of the caption when it is above or below the box.</summary>
        public int CaptionHeight
        {
            get { return _captionHeight; }
            set { _captionHeight = value; PerformLayout(); }
        }

        /// <summary>Percentage of the width the caption takes when it is beside the box.</summary>
        public int PercentageLabel
        {
            get { return _percentageLabel; }
            set { _percentageLabel = value; PerformLayout(); }
        }

        public TextBoxPosition Position
        {
            get { return _position; }
            set { _position = value; PerformLayout(); }
        }

        /// <summary>The kind of text the box holds; kept for the application.</summary>
        public StringTypeCast.EnumTypeValue TypeValue
        {
            get { return _typeValue; }
            set { _typeValue = value; }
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
            set { _textBox.Text = value; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            _textBox.Bounds = CaptionLayout.Arrange(ClientRectangle, _caption, CaptionLayout.SideOf((int)_position), _percentageLabel, _captionHeight);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
        }
    }
}
