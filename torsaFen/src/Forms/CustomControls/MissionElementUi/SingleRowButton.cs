using System;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// UserControl representing a single row holding one button.
    /// </summary>
    public class SingleRowButton : UserControl
    {
        /// <summary>
        /// Event triggered when the button is pressed.
        /// </summary>
        public event EventHandler OnPressed;

        public SingleRowButton(string text, bool enabled)
        {
            // A null label adds none, so the button gets the whole row.
            Panel pn = BuildRow(this, null);
            // The 27 px row minus 1 px top and bottom padding leaves the button 25 px high.
            pn.Padding = new Padding(3, 1, 3, 1); // a button lower than 25 px shows no text under Mono
            Button button = new Button() { Text = text, Enabled = enabled, Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat };
            // The row itself is the sender, so handlers never see the inner Button.
            button.Click += (sender, e) => OnPressed?.Invoke(this, EventArgs.Empty);
            pn.Controls.Add(button);
        }

        /// <summary>
        /// Lays the row out like SingleRowTextBox: a 27 px high panel with the label on the left; returns the panel
        /// the row's control goes into.
        /// </summary>
        internal static Panel BuildRow(UserControl row, string labelText)
        {
            row.Width = 270;
            row.Dock = DockStyle.Top;
            Panel pn = new Panel() { Dock = DockStyle.Top, Height = 27, Padding = new Padding(3) };
            if (labelText != null)
            {
                pn.Controls.Add(new Label() { Text = labelText, AutoSize = true, Location = new System.Drawing.Point(6, 7) });
            }
            row.Controls.Add(pn);
            // Each row is exactly as high as its 27 px panel, so Top-docked rows stack without
            // gaps.
            row.Height = pn.Height;
            return pn;
        }
    }
}
