using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Answers the modal dialogs that Form1 opens, from a timer that ticks inside their message loops: a
/// message box is read and closed, a file dialog gets the next of the given paths (null cancels it).
/// </summary>
sealed class Dialogs : IDisposable
{
    public readonly List<string> Messages = new List<string>();

    private readonly Queue<string> paths;

    private int seen;

    private readonly Timer timer = new Timer { Interval = 50 };

    public Dialogs(params string[] paths)
    {
        this.paths = new Queue<string>(paths);

        // Mono's file dialog opens in the folder it last showed and makes thumbnails of that folder's images
        // on a thread that waits on this one, so it is sent to the test assembly's folder, which holds none.
        typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue")
            .Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetDirectoryName(typeof(Dialogs).Assembly.Location) });
        timer.Tick += Answer;
        timer.Start();
    }

    public void Dispose()
    {
        timer.Dispose();
    }

    /// <summary>
    /// Clicks the form's button of the given text, answering the dialogs it opens.
    /// </summary>
    public static List<string> Press(Form form, string button, params string[] paths)
    {
        using (Dialogs dialogs = new Dialogs(paths))
        {
            form.Controls.OfType<Button>().First(control => control.Text == button).PerformClick();
            return dialogs.Messages;
        }
    }

    private void Answer(object sender, EventArgs e)
    {
        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal && form.Visible).ToArray())
        {
            // Mono's message box keeps its message in this field.
            FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (message != null)
            {
                Messages.Add((string)message.GetValue(dialog));
                dialog.Close();
                continue;
            }

            // Other modal windows, such as a file name's list of matches, are left alone.
            List<Control> controls = Descendants(dialog).ToList();
            Button accept = controls.OfType<Button>().FirstOrDefault(button => button.Text == "Open" || button.Text == "Save");
            if (accept == null)
            {
                continue;
            }

            // Mono's file dialog can hang when answered in the tick that first sees it, so the name is
            // typed then and confirmed in the next.
            string path = paths.Peek();
            if (seen++ == 0)
            {
                if (path != null)
                {
                    controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                }

                continue;
            }

            seen = 0;
            paths.Dequeue();
            (path == null ? controls.OfType<Button>().First(button => button.Text == "Cancel") : accept).PerformClick();
        }
    }

    private static IEnumerable<Control> Descendants(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control grandchild in Descendants(child))
            {
                yield return grandchild;
            }
        }
    }
}
