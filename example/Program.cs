using System;
using System.Windows.Forms;
using Common;
using NandMfg;

namespace Example
{
    /// <summary>
    /// Example program: a form with a NumberTextBox and a Label. A validated entry shows its
    /// decimal value and enables programming; the form learns of that only through the
    /// EnableProgramChanged event.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            UtilityState state = UtilityState.GetInstance();
            Form form = new Form { Text = "Program disabled" };
            NumberTextBox numberBox = new NumberTextBox { Dock = DockStyle.Top };
            Label valueLabel = new Label { Dock = DockStyle.Top, Text = "Type a number and press Enter" };

            state.EnableProgramChanged += (sender, e) => form.Text = e.NewValue ? "Program enabled" : "Program disabled";
            numberBox.Validated += (sender, e) =>
            {
                valueLabel.Text = "Decimal value: " + numberBox.DecimalValue;
                state.ProgramEnabled = true;
            };

            form.Controls.Add(valueLabel);
            form.Controls.Add(numberBox);
            Application.Run(form);
        }
    }
}
