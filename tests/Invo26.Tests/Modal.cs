using System.Reflection;

namespace Invo26.Tests;

/// <summary>
/// Answers the modal windows that an action opens on this thread: each is recorded as
/// "title: text" and closed with the answer given for it (file dialogs get a path).
/// </summary>
internal static class Modal
{
    public static List<string> Answer(Action action, Func<string, object?>? answer = null)
    {
        var seen = new List<string>();
        var timer = new System.Windows.Forms.Timer { Interval = 150 };
        timer.Tick += (_, _) =>
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                string text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string ?? "";
                string seenAs = form.Text + ": " + text;
                seen.Add(seenAs);
                var reply = answer?.Invoke(seenAs);
                if (reply is string path)
                {
                    var name = AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    name.Text = path;
                    AllControls(form).OfType<Button>().First(b => b.Text is "Save" or "Open" or "&Save" or "&Open").PerformClick();
                }
                else
                    form.DialogResult = reply is DialogResult r ? r : DialogResult.OK;
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }

    /// <summary>
    /// Runs this thread's message loop until done holds, as the program's window would while its
    /// background work reports back.
    /// </summary>
    public static void Until(Func<bool> done, int seconds = 60)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.Now > end) throw new TimeoutException();
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
}
