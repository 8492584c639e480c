using System;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.Resources.Utils;

namespace JA.Framework.UIControls
{
    /// <summary>
    /// A caption beside, above or below an editor control. The subclasses' position enums share
    /// their values: Left 0, Right 1, Top 2, Bottom 3, Horizontal 4 (= Left), Vertical 5 (= Top).
    /// </summary>
    public abstract class CaptionedControl : UserControl
    {
        private readonly Label _caption = new Label();
        private int _percentageLabel = 30;
        private int _captionHeight = 16;
        private StringTypeCast.EnumTypeValue _typeValue = StringTypeCast.EnumTypeValue.String;

        protected CaptionedControl()
        {
            _caption.AutoSize = false;
            _caption.TextAlign = ContentAlignment.MiddleLeft;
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

        /// <summary>Height of the caption when it is above or below the editor.</summary>
        public int CaptionHeight
        {
            get { return _captionHeight; }
            set { _captionHeight = value; PerformLayout(); }
        }

        /// <summary>Percentage of the width the caption takes when it is beside the editor.</summary>
        public int PercentageLabel
        {
            get { return _percentageLabel; }
            set { _percentageLabel = value; PerformLayout(); }
        }

        /// <summary>The kind of text the editor holds; kept for the application.</summary>
        public StringTypeCast.EnumTypeValue TypeValue
        {
            get { return _typeValue; }
            set { _typeValue = value; }
        }

        /// <summary>Adds the editor, then the caption.</summary>
        protected void AddEditor(Control editor)
        {
            Controls.Add(editor);
            Controls.Add(_caption);
        }

        /// <summary>The subclass's position value, as an int.</summary>
        protected abstract int PositionValue { get; }

        /// <summary>Places the editor in the room the caption leaves.</summary>
        protected abstract void ArrangeEditor(Rectangle bounds);

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Rectangle area = ClientRectangle;
            int width = area.Width * Math.Max(0, Math.Min(100, _percentageLabel)) / 100;
            int height = Math.Max(0, Math.Min(_captionHeight, area.Height));
            switch (PositionValue)
            {
                case 1:
                    _caption.SetBounds(area.Right - width, area.Top, width, area.Height);
                    ArrangeEditor(new Rectangle(area.Left, area.Top, area.Width - width, area.Height));
                    break;
                case 2:
                case 5:
                    _caption.SetBounds(area.Left, area.Top, area.Width, height);
                    ArrangeEditor(new Rectangle(area.Left, area.Top + height, area.Width, area.Height - height));
                    break;
                case 3:
                    _caption.SetBounds(area.Left, area.Bottom - height, area.Width, height);
                    ArrangeEditor(new Rectangle(area.Left, area.Top, area.Width, area.Height - height));
                    break;
                default:
                    _caption.SetBounds(area.Left, area.Top, width, area.Height);
                    ArrangeEditor(new Rectangle(area.Left + width, area.Top, area.Width - width, area.Height));
                    break;
            }
        }
    }
}
