using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DarkUI.Controls;
using DarkUI.Forms;

namespace torsaFen.Tests
{
    /// <summary>Answers the modal DarkMessageBoxes an action shows, as a user would, and keeps their texts.</summary>
    static class MessageBoxes
    {
        /// <summary>Runs action; each message box it shows is answered with the button whose text is answer (else its first button).</summary>
        public static List<string> Answer(Action action, string answer = "Ok")
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.OfType<DarkForm>().Where(f => f.GetType() == typeof(DarkForm) && f.Visible).ToList())
                {
                    texts.Add(box.Controls.OfType<DarkLabel>().First().Text);
                    DarkButton[] buttons = box.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<DarkButton>()).ToArray();
                    box.DialogResult = (buttons.FirstOrDefault(b => b.Text == answer) ?? buttons[0]).DialogResult;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }
    }
}
