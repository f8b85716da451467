using System;
using System.Windows.Forms;

namespace torsaFen.Forms.CustomControls.MissionElementUi
{
    /// <summary>
    /// UserControl representing a single row with a label and a drop-down list. A selected text that is not one of
    /// the items (e.g. "Not Set") is shown until the user picks an item.
    /// </summary>
    public class SingleRowComboBox : UserControl
    {
        private readonly ComboBox comboBox;

        /// <summary>
        /// Event triggered when the user picks an item.
        /// </summary>
        public event EventHandler OnValueChanged;

        public string SelectedValue
        {
            // With no item picked, this falls back to the shown text, so a placeholder such as
            // "Not Set" comes back as the value.
            get { return comboBox.SelectedItem as string ?? comboBox.Text; }
        }

        /// <summary>
        /// Index of the picked item in the items given, -1 when none is.
        /// </summary>
        public int SelectedIndex
        {
            get { return comboBox.SelectedIndex; }
        }

        public SingleRowComboBox(string labelText, string selected, string[] items)
        {
            Panel pn = SingleRowButton.BuildRow(this, labelText);
            comboBox = new ComboBox() { Dock = DockStyle.Right, Width = 110, DropDownStyle = ComboBoxStyle.DropDown };
            comboBox.Items.AddRange(items);
            // IndexOf gives -1 for a text that is not an item, which leaves nothing selected.
            comboBox.SelectedIndex = Array.IndexOf(items, selected);
            if (comboBox.SelectedIndex < 0)
            {
                // Only the DropDown style can show a text that matches no item, which is why
                // typing is blocked rather than the style being changed.
                comboBox.Text = selected;
            }
            comboBox.KeyPress += (sender, e) => e.Handled = true; // pick only, no typing
            // This is attached after the initial selection, so construction raises no event.
            comboBox.SelectedIndexChanged += (sender, e) => OnValueChanged?.Invoke(this, EventArgs.Empty);
            pn.Controls.Add(comboBox);
        }
    }
}
