using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DarkUI.Controls;
using DarkUI.Forms;
using torsaFen.Forms.Dialogs;

namespace torsaFen.Tests
{
    /// <summary>Answers the modal DarkMessageBoxes an action shows, as a user would, and keeps their texts.</summary>
    static class MessageBoxes
    {
        static int nesting;   // an Answer inside another's action answers the boxes its own action shows

        /// <summary>Runs action; each message box it shows is answered with the button whose text is answer (else its first button).</summary>
        public static List<string> Answer(Action action, string answer = "Ok")
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            // A nested Answer raises nesting, so this timer's ticks are skipped until the inner
            // one returns.
            int level = ++nesting;
            timer.Tick += (s, e) =>
            {
                if (level != nesting)
                    return;
                // Only forms of exactly DarkForm are taken, not subclasses. The list is copied
                // first, because setting DialogResult closes a box and changes OpenForms.
                foreach (Form box in Application.OpenForms.OfType<DarkForm>().Where(f => f.GetType() == typeof(DarkForm) && f.Visible).ToList())
                {
                    texts.Add(box.Controls.OfType<DarkLabel>().First().Text);
                    // A box without a DarkButton in a panel makes buttons[0] throw.
                    DarkButton[] buttons = box.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<DarkButton>()).ToArray();
                    box.DialogResult = (buttons.FirstOrDefault(b => b.Text == answer) ?? buttons[0]).DialogResult;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); nesting--; }
            return texts;
        }

        /// <summary>Runs action; each value dialog it shows gets the next of values typed and confirmed (a dialog without one is
        /// cancelled). Returns the values a dialog refused (it stayed open; it is then cancelled).</summary>
        public static List<string> Enter(Action action, params string[] values)
        {
            var refused = new List<string>();
            int next = 0;
            Form typedInto = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.OfType<ValueInputDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                Func<string, Button> button = name => (Button)dialog.Controls.Find(name, true).Single();
                // A dialog still open on the tick after it was typed into has refused that value,
                // values[next - 1]. When values run out, every further dialog is cancelled.
                if (dialog == typedInto || next == values.Length)
                {
                    if (dialog == typedInto)
                        refused.Add(values[next - 1]);
                    // Cleared so the next dialog to open takes the next value.
                    typedInto = null;
                    button("BTN_Abort").PerformClick();
                    return;
                }
                dialog.Controls.Find("inputValue", true).Single().Text = values[next++];
                // Remembered so that, if this dialog stays open, it is seen as refusing.
                typedInto = dialog;
                button("BTN_Confirm").PerformClick();
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return refused;
        }
    }
}
