// Stand-in for the DarkUI library (DarkUI.Forms): the dark form and the modal message box.
using System;
using System.Drawing;
using System.Windows.Forms;
using DarkUI.Config;
using DarkUI.Controls;

namespace DarkUI.Forms
{
    public class DarkForm : Form
    {
        private bool _flatBorder;

        // Draws a one-pixel border (for forms without a window frame).
        public bool FlatBorder
        {
            get { return _flatBorder; }
            set { _flatBorder = value; Invalidate(); }
        }

        public DarkForm()
        {
            BackColor = Colors.GreyBackground;
            ForeColor = Colors.LightText;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (FlatBorder)
                using (var p = new Pen(Colors.LightBorder))
                    e.Graphics.DrawRectangle(p, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (FlatBorder) Invalidate();
        }
    }

    public enum DarkDialogButton
    {
        Ok,
        Close,
        OkCancel,
        YesNo
    }

    public static class DarkMessageBox
    {
        public static DialogResult ShowInformation(string message, string caption, DarkDialogButton buttons = DarkDialogButton.Ok)
        {
            return Show(message, caption, buttons, SystemIcons.Information);
        }

        public static DialogResult ShowWarning(string message, string caption, DarkDialogButton buttons = DarkDialogButton.Ok)
        {
            return Show(message, caption, buttons, SystemIcons.Warning);
        }

        public static DialogResult ShowError(string message, string caption, DarkDialogButton buttons = DarkDialogButton.Ok)
        {
            return Show(message, caption, buttons, SystemIcons.Error);
        }

        // Modal box with an icon, the message and the asked buttons; returns the DialogResult of the button pressed.
        private static DialogResult Show(string message, string caption, DarkDialogButton buttons, Icon icon)
        {
            string[] texts;
            DialogResult[] results;
            switch (buttons)
            {
                case DarkDialogButton.OkCancel: texts = new[] { "Ok", "Cancel" }; results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case DarkDialogButton.YesNo: texts = new[] { "Yes", "No" }; results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case DarkDialogButton.Close: texts = new[] { "Close" }; results = new[] { DialogResult.OK }; break;
                default: texts = new[] { "Ok" }; results = new[] { DialogResult.OK }; break;
            }

            using (var form = new DarkForm())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;

                Size text = TextRenderer.MeasureText(message ?? "", form.Font, new Size(400, 0), TextFormatFlags.WordBreak);
                int buttonsWidth = texts.Length * 85;
                int top = Math.Max(text.Height, 32) + 24;
                form.ClientSize = new Size(Math.Max(text.Width + 70, buttonsWidth + 20), top + 46);
                form.Controls.Add(new PictureBox { Image = icon.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32) });
                form.Controls.Add(new DarkLabel { Text = message, Location = new Point(56, 12), Size = new Size(text.Width + 4, text.Height) });

                var bar = new Panel { Location = new Point(0, top), Size = new Size(form.ClientSize.Width, 46), BackColor = Colors.MediumBackground };
                form.Controls.Add(bar);
                for (int i = 0; i < texts.Length; i++)
                {
                    var button = new DarkButton { Text = texts[i], DialogResult = results[i], Size = new Size(75, 26) };
                    button.Location = new Point(bar.Width - buttonsWidth + i * 85, 10);
                    bar.Controls.Add(button);
                    if (i == 0) form.AcceptButton = button;
                    form.CancelButton = button;
                }
                return form.ShowDialog();
            }
        }
    }
}
