using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Workbench.Tests
{
    // The file dialog an action opens, answered by a timer as the user would: the file name typed in, then Open.
    static class FileDialogs
    {
        public static void Choosing(string file, Action action)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Open");
                    if (dialog == null) return;
                    timer.Stop();
                    All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                };
                timer.Start();
                action();
            }
        }

        static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k))); }
    }
}
