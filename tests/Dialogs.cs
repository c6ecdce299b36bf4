using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Carnet.Tests
{
    /// <summary>
    /// Answers the modal windows (message boxes, dialogs) an action opens, so a test can run a
    /// job that asks or warns: each window is recorded with its texts and closed with the
    /// chosen result.
    /// </summary>
    public static class Dialogs
    {
        public static List<string> Answer(Action action, DialogResult result = DialogResult.OK)
        {
            List<string> seen = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !before.Contains(f)).ToList())
                {
                    seen.Add(form.Text + ": " + string.Join(" ", Texts(form)));
                    form.DialogResult = result;
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        private static IEnumerable<string> Texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (!string.IsNullOrEmpty(child.Text))
                {
                    yield return child.Text;
                }
                foreach (string text in Texts(child))
                {
                    yield return text;
                }
            }
        }
    }
}
