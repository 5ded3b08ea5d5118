using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Workbench.Tests
{
    // The message boxes an action shows, answered by a timer as the user would.
    static class MessageBoxes
    {
        // Runs the action while a timer gives each message box it shows the answer; returns their captions and
        // texts, in order.
        public static List<(string Caption, string Text)> Answering(Action action, DialogResult answer = DialogResult.OK)
        {
            List<(string Caption, string Text)> shown = new List<(string Caption, string Text)>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.DialogResult == DialogResult.None && Text(f) != null);
                    if (box == null) return;
                    shown.Add((box.Text, (string)Text(box).GetValue(box)));
                    box.DialogResult = answer;
                };
                timer.Start();
                action();
            }
            return shown;
        }

        static FieldInfo Text(Form f) { return f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic); }
    }
}
