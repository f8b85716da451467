namespace torsaFen.Forms.Dialogs
{
    using DarkUI.Controls;
    using DarkUI.Forms;
    using System.Windows.Forms;

    /// <summary>
    /// Modal yes/no question, shown from the constructor like ValueInputDialog. Result is Yes when confirmed,
    /// Abort otherwise (abort button, Esc or closing). Empty button texts become "Confirm" and "Cancel".
    /// </summary>
    public class ConfirmationDialog : DarkForm
    {
        public DialogResult Result = DialogResult.Abort;

        public ConfirmationDialog(string Title, string Message, string ConfirmText, string AbortText)
        {
            InitializeComponent();
            DialogTitle.Text = Title;
            MessageText.Text = Message;
            BTN_Confirm.Text = string.IsNullOrEmpty(ConfirmText) ? "Confirm" : ConfirmText;
            BTN_Abort.Text = string.IsNullOrEmpty(AbortText) ? "Cancel" : AbortText;
            BTN_Confirm.Click += (sender, e) => { Result = DialogResult.Yes; Close(); };
            BTN_Abort.Click += (sender, e) => { Result = DialogResult.Abort; Close(); };
            ShowDialog();
        }

        private void InitializeComponent()
        {
            DialogTitle = new DarkLabel();
            MessageText = new Label();
            panel2 = new Panel();
            BTN_Confirm = new Button();
            BTN_Abort = new Button();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // DialogTitle
            // 
            DialogTitle.Dock = DockStyle.Top;
            DialogTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            DialogTitle.ForeColor = System.Drawing.Color.Black;
            DialogTitle.Name = "DialogTitle";
            DialogTitle.Size = new System.Drawing.Size(300, 27);
            DialogTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MessageText
            // 
            MessageText.Dock = DockStyle.Fill;
            MessageText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            MessageText.ForeColor = System.Drawing.Color.Black;
            MessageText.Name = "MessageText";
            MessageText.Padding = new Padding(7);
            MessageText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            panel2.Controls.Add(BTN_Confirm);
            panel2.Controls.Add(BTN_Abort);
            panel2.Dock = DockStyle.Bottom;
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(300, 42);
            // 
            // BTN_Confirm
            // 
            BTN_Confirm.BackColor = System.Drawing.Color.DarkGreen;
            BTN_Confirm.FlatStyle = FlatStyle.Flat;
            BTN_Confirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            BTN_Confirm.ForeColor = System.Drawing.Color.LightGray;
            BTN_Confirm.Location = new System.Drawing.Point(37, 7);
            BTN_Confirm.Name = "BTN_Confirm";
            BTN_Confirm.Size = new System.Drawing.Size(96, 28);
            // 
            // BTN_Abort
            // 
            BTN_Abort.BackColor = System.Drawing.Color.DarkRed;
            BTN_Abort.FlatStyle = FlatStyle.Flat;
            BTN_Abort.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            BTN_Abort.ForeColor = System.Drawing.Color.LightGray;
            BTN_Abort.Location = new System.Drawing.Point(167, 7);
            BTN_Abort.Name = "BTN_Abort";
            BTN_Abort.Size = new System.Drawing.Size(96, 28);
            // 
            // ConfirmationDialog
            // 
            BackColor = System.Drawing.Color.LightGray;
            CancelButton = BTN_Abort;
            ClientSize = new System.Drawing.Size(300, 130);
            Controls.Add(MessageText);
            Controls.Add(panel2);
            Controls.Add(DialogTitle);
            FlatBorder = true;
            FormBorderStyle = FormBorderStyle.None;
            Name = "ConfirmationDialog";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ConfirmationDialog";
            TopMost = true;
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        private DarkLabel DialogTitle;
        private Label MessageText;
        private Panel panel2;
        private Button BTN_Confirm;
        private Button BTN_Abort;
    }
}
