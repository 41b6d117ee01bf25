/*
 * Restyles every control placed inside this user control at any depth, and can host one control
 * that fills it. When a control is added, it and all its current descendants get their font
 * replaced by FontLoaderHelper's result, and list views switch to owner drawing with a custom
 * header painter. The handler then subscribes itself to that control's ControlAdded, so children
 * added later are styled too.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melmenex.Ide.Resources.Helpers;

namespace Melmenex.Ide.Resources.Controls
{
    public class CustomWinFormsControl : UserControl
    {
        private Control _hostedControl;

        public CustomWinFormsControl()
        {
            ControlAdded += CustomWinFormsControl_ControlAdded;
        }

        void CustomWinFormsControl_ControlAdded(object sender, ControlEventArgs e)
        {
            SetStyle(e.Control);
            foreach(var c in GetControls(e.Control))
                SetStyle(c);
            e.Control.ControlAdded += CustomWinFormsControl_ControlAdded;
        }

        private static void SetStyle(Control c)
        {
            c.Font = FontLoaderHelper.LoadFontFromResourceAndEmSize(c.Font);
            if(c is ListView listview)
            {
                listview.OwnerDraw = true;
                listview.DrawColumnHeader += ListView_DrawColumnHeader;
                // Owner drawing also leaves rows blank unless they are drawn the default way.
                listview.DrawItem += (s, e) => e.DrawDefault = true;
                listview.DrawSubItem += (s, e) => e.DrawDefault = true;
            }
        }

        private static void ListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            using(var brush = new SolidBrush(e.BackColor))
                e.Graphics.FillRectangle(brush, e.Bounds);
            // Keeps the header font's size and style but takes its family and unit from the list
            // view's font, so headers follow the font SetStyle assigned.
            TextRenderer.DrawText(e.Graphics, e.Header.Text, new Font((sender as ListView).Font.FontFamily, e.Font.Size, e.Font.Style, (sender as ListView).Font.Unit), e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Depth-first walk that yields each child before its descendants; the starting control is
        /// excluded, so the caller styles it separately.
        /// </summary>
        static IEnumerable<Control> GetControls(Control control)
        {
            foreach (Control c in control.Controls)
            {
                yield return c;
                foreach (Control item in GetControls(c))
                    yield return item;
            }
        }

        /// <summary>
        /// Gets or sets the hosted WinForms control.
        /// </summary>
        /// <value>The hosted control.</value>
        public Control HostControl
        {
            get { return _hostedControl; }
            set
            {
                // Only the previously hosted control is removed, and other children stay;
                // assigning null just detaches it.
                if(_hostedControl != null) Controls.Remove(_hostedControl);
                _hostedControl = value;
                if(_hostedControl != null)
                {
                    // Fill docking makes the hosted control resize with this control.
                    _hostedControl.Dock = DockStyle.Fill;
                    Controls.Add(_hostedControl);
                }
            }
        }
    }
}
