/*
 * Shows a WPF window whose list control gathers log lines, each added either as the raw message or
 * after formatting it with its arguments.
 */
using System.Windows;
using System.Windows.Controls;
using Utils;

namespace ZWaveZnifferUI
{
    /// <summary>
    /// Interaction logic for ConsoleWindow.xaml
    /// </summary>
    public partial class ConsoleWindow : Window
    {
        public ConsoleWindow()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
        private void LogCallback(string message, params object[] args)
        {
            // Only an explicit null array skips formatting. A call with no extra arguments passes
            // an empty params array, so that message still goes through Tools.FormatStr.
            if (args == null)
                txt.Items.Add(message);
            else
                txt.Items.Add(Tools.FormatStr(message, args));
        }
    }
}
