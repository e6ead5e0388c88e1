/*
 * A TextBox that accepts 64-bit integers written in decimal, as "0x"-prefixed hex, or as bare hex
 * when OnlyHexNumber is set. ValidNumber and DecimalValue re-parse Text on every read, and
 * DecimalValue gives the value back as a decimal string. Pressing Return runs validation at once,
 * and invalid text shows an error box and cancels the Validating event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NandMfg
{
    public class NumberTextBox : TextBox
    {
        public NumberTextBox()
        {
            OnlyHexNumber = false;
        }

        public bool OnlyHexNumber { get; set; }
        public bool ValidNumber { get { return (IsDecimalNumber || IsHexNumber); } }
        bool IsDecimalNumber { get { long l; return long.TryParse(Text, out l); } }
        bool IsHexNumber
        {
            get
            {
                long l;
                // The "0x" prefix is case-sensitive, so "0X1F" fails that test; with OnlyHexNumber
                // set, "10" counts as hex 16.
                return (Text.StartsWith("0x") && long.TryParse(Text.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out l))
                    || (OnlyHexNumber && long.TryParse(Text, System.Globalization.NumberStyles.AllowHexSpecifier, null, out l));
            }
        }

        public string DecimalValue
        {
            get
            {
                long l = long.MaxValue;
                // Hex is tried before decimal, so "10" with OnlyHexNumber set yields "16".
                if (IsHexNumber)
                {
                    if (Text.StartsWith("0x")) { l = Int64.Parse(Text.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier); }
                    else { l = Int64.Parse(Text, System.Globalization.NumberStyles.AllowHexSpecifier); }
                }
                else if (IsDecimalNumber) { l = Int64.Parse(Text); }
                // long.MaxValue marks a failed parse, so text whose value is exactly long.MaxValue
                // also gives an empty string.
                if (l == long.MaxValue) { return string.Empty; }
                else { return l.ToString(); }
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    CancelEventArgs CE = new CancelEventArgs();
                    OnValidating(CE);
                    // Returning true marks Return as handled, so the base class never sees it.
                    if (CE.Cancel) { return true; }
                    this.OnValidated(EventArgs.Empty);
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        protected override void OnValidating(CancelEventArgs e)
        {
            string sError = "Invalid entry. \"{0}\" is not a valid number.";
            if (!IsDecimalNumber && !IsHexNumber) {
                string sMessage = string.Format(sError, Text);
                MessageBox.Show(sMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
            else {
                // Validating handlers attached to this box are raised only for text that parses.
                base.OnValidating(e);
            }
        }
    }
}
