/*
 * Terms dialog; Accept sets a true DialogResult, which closes the window and is returned to
 * ShowDialog's caller.
 */
using System.Windows;

namespace NostalgiaLauncher
{
    public partial class TermsWindow : Window
    {
        public TermsWindow()
        {
            InitializeComponent();
        }

        private void Accept_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
