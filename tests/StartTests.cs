/*
 * Runs the main form in a real message loop, reads its button texts once shown, closes it, then
 * checks that no UI-thread exception occurred, that it closed, and that each expected label
 * exists.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Program;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void WindowOpensWithItsButtonsAndCloses()
    {
        Exception thrown = null;
        string[] buttons = null;
        bool closed = false;
        // Exceptions inside Application.Run go to this static event instead of being thrown, so
        // they are kept for the later assertion.
        ThreadExceptionEventHandler record = (sender, e) => thrown = e.Exception;
        Application.ThreadException += record;
        try
        {
            Application.EnableVisualStyles();
            Form1 form = new Form1();
            form.Shown += (sender, e) =>
            {
                buttons = form.Controls.OfType<Button>().Select(button => button.Text).ToArray();
                // Closing here ends Application.Run, so the test never blocks.
                form.Close();
            };
            form.FormClosed += (sender, e) => closed = true;
            Application.Run(form);
        }
        finally
        {
            // Unhooks the static handler so it cannot catch exceptions from later tests.
            Application.ThreadException -= record;
        }

        Assert.Null(thrown);
        Assert.True(closed);
        foreach (string text in new[] { "Input file", "Load data", "Generate output data", "Generate *.arp file", "Convert file to *.arp format" })
        {
            Assert.Contains(text, buttons);
        }
    }
}
