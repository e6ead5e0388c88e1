/*
 * Checks how NumberTextBox reads decimal, 0x-prefixed and bare-hex text, and what happens when
 * Enter reaches it through ProcessCmdKey. The parsing cases set OnlyHexNumber and Text, then read
 * ValidNumber and DecimalValue. The Enter cases subscribe to the validation events first, so the
 * recorded list shows both their order and whether they were raised at all.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NandMfg;
using Xunit;

namespace Tests
{
    public class NumberTextBoxTests
    {
        [Theory]
        [InlineData("42", false, true, "42")]
        [InlineData("-7", false, true, "-7")]
        [InlineData("0x1F", false, true, "31")]
        [InlineData("FF", true, true, "255")]
        [InlineData("FF", false, false, "")]
        [InlineData("abc", false, false, "")]
        [InlineData("", false, false, "")]
        public void ReadsDecimalAndHexEntries(string text, bool onlyHex, bool valid, string decimalValue)
        {
            // OnlyHexNumber is set before Text in the initializer. So "FF" is read as hex (255)
            // only when that flag is already on. Without the flag, "FF" is invalid and
            // DecimalValue is empty.
            using (NumberTextBox box = new NumberTextBox { OnlyHexNumber = onlyHex, Text = text })
            {
                Assert.Equal(valid, box.ValidNumber);
                Assert.Equal(decimalValue, box.DecimalValue);
            }
        }

        [Fact]
        public void EnterValidatesAValidEntry()
        {
            using (EnterBox box = new EnterBox { Text = "0x10" })
            {
                List<string> raised = Watch(box);
                // For a valid entry, Enter raises Validating and then Validated, in that order and
                // once each.
                box.PressEnter();
                Assert.Equal(new[] { "Validating", "Validated" }, raised);
            }
        }

        [Fact]
        public void EnterOnAnInvalidEntryShowsTheErrorAndIsConsumed()
        {
            using (EnterBox box = new EnterBox { Text = "abc" })
            using (Timer closer = new Timer { Interval = 100 })
            {
                List<string> raised = Watch(box);
                bool errorShown = false;
                closer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.Text == "Error")
                        {
                            errorShown = true;
                            form.Close();
                            return;
                        }
                    }
                };
                closer.Start();

                // True means the key was consumed. An empty list means the invalid entry never
                // reached Validating.
                Assert.True(box.PressEnter());
                Assert.True(errorShown);
                Assert.Empty(raised);
            }
        }

        /// <summary>
        /// Records event names in the order they are raised. The returned list is shared with the
        /// handlers, so later asserts see every event since subscription.
        /// </summary>
        private static List<string> Watch(NumberTextBox box)
        {
            List<string> raised = new List<string>();
            box.Validating += (s, e) => raised.Add("Validating");
            box.Validated += (s, e) => raised.Add("Validated");
            return raised;
        }

        /// <summary>
        /// Presses Enter the way the form would, through ProcessCmdKey.
        /// </summary>
        private class EnterBox : NumberTextBox
        {
            /// <summary>
            /// Builds an empty Message with Keys.Return. It returns ProcessCmdKey's result, which
            /// tells whether the box handled the key.
            /// </summary>
            public bool PressEnter()
            {
                Message msg = new Message();
                return ProcessCmdKey(ref msg, Keys.Return);
            }
        }
    }
}
