using System;
using System.Drawing;
using System.Windows.Forms;

namespace JA.Framework.UIControls
{
    /// <summary>Where a control's caption sits beside its editor.</summary>
    internal enum CaptionSide { Left, Right, Top, Bottom }

    /// <summary>Places a caption and returns the room left for the editor.</summary>
    internal static class CaptionLayout
    {
        /// <summary>Height of a caption above or below its editor, unless the control sets one.</summary>
        public const int DefaultCaptionHeight = 16;

        /// <summary>
        /// The side of a position value. TextBoxPosition, ComboBoxPosition and CheckedListViewPosition
        /// share their order: Left, Right, Top, Bottom, Horizontal (= Left), Vertical (= Top).
        /// </summary>
        public static CaptionSide SideOf(int position)
        {
            switch (position)
            {
                case 1: return CaptionSide.Right;
                case 2: return CaptionSide.Top;
                case 3: return CaptionSide.Bottom;
                case 5: return CaptionSide.Top;
                default: return CaptionSide.Left;
            }
        }

        /// <summary>
        /// Sets caption's bounds inside area and returns the editor's bounds. Beside the editor the
        /// caption takes percentage % of the width; above or below it, captionHeight pixels.
        /// </summary>
        public static Rectangle Arrange(Rectangle area, Label caption, CaptionSide side, int percentage, int captionHeight)
        {
            int width = area.Width * Math.Max(0, Math.Min(100, percentage)) / 100;
            int height = Math.Max(0, Math.Min(captionHeight, area.Height));
            switch (side)
            {
                case CaptionSide.Right:
                    caption.SetBounds(area.Right - width, area.Top, width, area.Height);
                    return new Rectangle(area.Left, area.Top, area.Width - width, area.Height);
                case CaptionSide.Top:
                    caption.SetBounds(area.Left, area.Top, area.Width, height);
                    return new Rectangle(area.Left, area.Top + height, area.Width, area.Height - height);
                case CaptionSide.Bottom:
                    caption.SetBounds(area.Left, area.Bottom - height, area.Width, height);
                    return new Rectangle(area.Left, area.Top, area.Width, area.Height - height);
                default:
                    caption.SetBounds(area.Left, area.Top, width, area.Height);
                    return new Rectangle(area.Left + width, area.Top, area.Width - width, area.Height);
            }
        }

        /// <summary>A caption label: no auto-size, text aligned middle-left.</summary>
        public static Label NewCaption()
        {
            Label caption = new Label();
            caption.AutoSize = false;
            caption.TextAlign = ContentAlignment.MiddleLeft;
            return caption;
        }
    }
}
