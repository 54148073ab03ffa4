/*
 * Dialog control that shows a prompt and, on OK, copies the entered text into a private field.
 */
using System.Windows;
using System.Windows.Controls;

namespace Auswertung2019
{
    public partial class InputDialog : UserControl
    {
        private string text;

        public InputDialog(string input)
        {
            InitializeComponent();
            // The prompt goes in the text block, while txtBxInput holds the user's answer.
            txtBlockInput.Text = input;
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            text = txtBxInput.Text;
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
