using System;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// UserControl representing a single row with a label and a check box.
    /// </summary>
    public class SingleRowCheckBox : UserControl
    {
        private readonly CheckBox checkBox;

        /// <summary>
        /// Event triggered when the user checks or unchecks the box.
        /// </summary>
        public event EventHandler OnValueChanged;

        public bool IsChecked
        {
            get { return checkBox.Checked; }
        }

        public SingleRowCheckBox(string labelText, string checkText, bool isChecked)
        {
            Panel pn = SingleRowButton.BuildRow(this, labelText);
            checkBox = new CheckBox() { Text = checkText, Checked = isChecked, Dock = DockStyle.Right, Width = 110 };
            // Checked was set before this handler was attached, so construction raises no event.
            checkBox.CheckedChanged += (sender, e) => OnValueChanged?.Invoke(this, EventArgs.Empty);
            pn.Controls.Add(checkBox);
        }
    }
}
