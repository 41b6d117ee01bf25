using System;
using System.Windows.Forms;
using Melmenex.Ide.Resources.Controls;

namespace CustomWinFormsControlExample
{
    /// <summary>
    /// Hosts a list view in a CustomWinFormsControl, shows the form for a second and prints the
    /// font and drawing mode the control gave the list view.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var listView = new ListView { View = View.Details };
            listView.Columns.Add("Variable", 120);
            listView.Columns.Add("Value", 120);
            listView.Items.Add(new ListViewItem(new[] { "Motor.Speed", "1500" }));

            var control = new CustomWinFormsControl { Dock = DockStyle.Fill };
            control.HostControl = listView;

            var form = new Form { Text = "CustomWinFormsControl", Width = 320, Height = 200 };
            form.Controls.Add(control);

            var timer = new Timer { Interval = 1000 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Console.WriteLine($"Hosted: {control.Controls.Contains(listView)}, dock: {listView.Dock}");
                Console.WriteLine($"Font: {listView.Font.OriginalFontName} {listView.Font.Size}pt, owner-drawn headers: {listView.OwnerDraw}");
                form.Close();
            };
            form.Shown += (s, e) => timer.Start();
            Application.Run(form);
        }
    }
}
