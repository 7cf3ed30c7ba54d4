using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VelneRen.Client
{
    /// <summary>
    /// Panel that paints its background as a vertical gradient from PageStartColor at the top to
    /// PageEndColor at the bottom. Used for the toolbar and the menus above it.
    /// </summary>
    public class GradientPanel : Panel
    {
        private Color _pageStartColor = Color.White;
        private Color _pageEndColor = Color.White;

        public Color PageStartColor
        {
            get { return _pageStartColor; }
            set { _pageStartColor = value; Invalidate(); }
        }

        public Color PageEndColor
        {
            get { return _pageEndColor; }
            set { _pageEndColor = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, _pageStartColor, _pageEndColor, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
