/*
 * Asks for a single value as text in a modal dialog. The constructor builds the form, wires the
 * buttons and then calls ShowDialog itself, so creating the object blocks until the dialog closes;
 * the caller reads Result and Value afterwards. Confirm accepts the text only when, with
 * verification on, both a character check and an inclusive range check pass; otherwise the text
 * turns red and the dialog stays open. Enter acts as Confirm only when verification is enabled.
 */
namespace torsaFen.Forms.Dialogs
{
    using DarkUI.Controls;
    using DarkUI.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    // derrived class of DarkForm supporting cutom control elements
    public class ValueInputDialog : DarkForm
    {
        float _minValue, _maxValue;

        /// <summary>
        /// Stays Abort if the dialog closes without either button; Cancel and OK are set by the
        /// buttons.
        /// </summary>
        public DialogResult Result = DialogResult.Abort;
        /// <summary>
        /// Filled only on a successful confirm and stays empty otherwise.
        /// </summary>
        public string Value = "";

        public ValueInputDialog(string Title, string initialValue, float minValue = float.MinValue, float maxValue = float.MaxValue, bool doVerification = true, bool allowNegativeValues = false, string ConfirmText = "Confirm", string AbortText = "Cancel")
        {
            InitializeComponent();
            _minValue = minValue;
            _maxValue = maxValue;
            DialogTitle.Text = Title;
            inputValue.Text = initialValue;
            BackColor = System.Drawing.Color.LightGray;
            inputValue.ForeColor = System.Drawing.Color.Black;
            DialogTitle.ForeColor = System.Drawing.Color.Black;
            BTN_Abort.Text = AbortText;
            BTN_Confirm.Text = ConfirmText;
            BTN_Abort.BackColor = System.Drawing.Color.DarkRed;
            BTN_Confirm.BackColor = System.Drawing.Color.DarkGreen;

            BTN_Abort.Click += (object sender, EventArgs e) =>
            {
                Result = DialogResult.Cancel;
                Close();
            };
            BTN_Confirm.Click += (object sender, EventArgs e) =>
            {
                // The single & runs both checks, so the range check and its logging run even when
                // the characters already failed.
                bool checkCharacters = doVerification ? VerifyInputValue(inputValue.Text, allowNegativeValues) : true;
                bool checkRange = doVerification ? VerifyInputValueRange(inputValue.Text) : true;
                if (checkCharacters & checkRange)
                {
                    Result = DialogResult.OK;
                    Value = inputValue.Text;
                    Close();
                }
                else
                {
                    inputValue.ForeColor = System.Drawing.Color.Red;
                }
            };
            // KeyPreview lets the form see Enter before the text box does.
            if (doVerification)
            {
                KeyPreview = true;
                this.KeyDown += (object sender, KeyEventArgs e) =>
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                    {
                        BTN_Confirm.PerformClick();
                    }
                };
            }
            // Blocks here until a button calls Close or the form is closed some other way.
            ShowDialog();
        }

        private bool VerifyInputValueRange(string value)
        {
            bool result = false;
            try
            {
                if (value.Contains(","))
                {
                    value = value.Replace(",", ".");
                }
                // Parse errors, including those from an empty string, land in the catch and count
                // as out of range.
                float val = float.Parse(value, CultureInfo.InvariantCulture);
                // Bounds are inclusive, e.g. min 0 and max 100 accept "100,0".
                if (_minValue <= val && val <= _maxValue)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception e)
            {
                result = false;
                MainView.log.Info("ValueInputDialog VrifyInputValueRange:", e);
            }
            return result;
        }

        private bool VerifyInputValue(string value, bool allowNegativeValues)
        {
            bool result = false;
            int errs;
            if (allowNegativeValues)
            {
                errs = Regex.Matches(value, @"[^-0-9,.]").Count;
                // A minus is allowed only at index 0 and only once: "-1,5" passes, while "1-2" and
                // "--1" each add an error.
                if (value.IndexOf('-') > 0) errs = errs + 1;
                if (value.Split('-').Length > 2) errs = errs + 1;
            }
            else
            {
                // Without negatives, any minus counts as a bad character.
                errs = Regex.Matches(value, @"[^0-9,.]").Count;
            }
            value = value.Replace(",", ".");
            // After commas become dots, more than one separator fails; an empty string passes here
            // and is then rejected by the range check.
            int pts = value.Split('.').Length;
            if ((errs == 0) && (pts <= 2))
            {
                result = true;
            }
            return result;
        }


        // BOILERPLATE:


        /// <summary>
        /// Prevents memory leaks by disposing resources.
        /// </summary>
        /// <param name="disposing">
        /// If is disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container when one exists, before the base form does its own
            // cleanup.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            this.DialogTitle = new DarkUI.Controls.DarkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BTN_Confirm = new System.Windows.Forms.Button();
            this.BTN_Abort = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.inputValue = new System.Windows.Forms.TextBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DialogTitle
            // 
            this.DialogTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.DialogTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DialogTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.DialogTitle.Location = new System.Drawing.Point(0, 0);
            this.DialogTitle.Name = "DialogTitle";
            this.DialogTitle.Size = new System.Drawing.Size(264, 27);
            this.DialogTitle.TabIndex = 2;
            this.DialogTitle.Text = "Title";
            this.DialogTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.BTN_Confirm);
            this.panel2.Controls.Add(this.BTN_Abort);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 64);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(264, 42);
            this.panel2.TabIndex = 7;
            // 
            // BTN_Confirm
            // 
            this.BTN_Confirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Confirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Confirm.ForeColor = System.Drawing.Color.LightGray;
            this.BTN_Confirm.Location = new System.Drawing.Point(27, 7);
            this.BTN_Confirm.Name = "BTN_Confirm";
            this.BTN_Confirm.Size = new System.Drawing.Size(86, 28);
            this.BTN_Confirm.TabIndex = 4;
            this.BTN_Confirm.Text = "Confirm";
            this.BTN_Confirm.UseVisualStyleBackColor = true;
            // 
            // BTN_Abort
            // 
            this.BTN_Abort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Abort.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Abort.ForeColor = System.Drawing.Color.LightGray;
            this.BTN_Abort.Location = new System.Drawing.Point(153, 7);
            this.BTN_Abort.Name = "BTN_Abort";
            this.BTN_Abort.Size = new System.Drawing.Size(86, 28);
            this.BTN_Abort.TabIndex = 5;
            this.BTN_Abort.Text = "Cancel";
            this.BTN_Abort.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.inputValue);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 27);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(7);
            this.panel1.Size = new System.Drawing.Size(264, 37);
            this.panel1.TabIndex = 8;
            // 
            // inputValue
            // 
            this.inputValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inputValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputValue.Location = new System.Drawing.Point(7, 7);
            this.inputValue.Name = "inputValue";
            this.inputValue.Size = new System.Drawing.Size(250, 20);
            this.inputValue.TabIndex = 0;
            // 
            // ValueInputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 106);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.DialogTitle);
            this.FlatBorder = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ValueInputDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ValueInputDialog";
            this.TopMost = true;
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The dialog title label.
        /// </summary>
        private DarkLabel DialogTitle;

        /// <summary>
        /// The panel 2.
        /// </summary>
        private Panel panel2;

        /// <summary>
        /// The b t n_ confirm.
        /// </summary>
        private Button BTN_Confirm;

        /// <summary>
        /// The b t n_ abort.
        /// </summary>
        private Button BTN_Abort;

        /// <summary>
        /// The IComponent container object.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private TextBox inputValue;
    }
}
