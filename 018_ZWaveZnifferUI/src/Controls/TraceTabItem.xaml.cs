/*
 * Tab item whose content and layout come from its XAML; the constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using ZWaveZniffer.Models;
using ZWave.ZnifferApplication.Data;
using ZWave.Xml.Application;
using ZWaveZniffer.ViewModels;
using ZWaveZniffer.Colors;


namespace ZWaveZnifferUI.Controls
{
    /// <summary>
    /// Interaction logic for TraceTabItem.xaml
    /// </summary>
    public partial class TraceTabItem : TabItem
    {
        public TraceTabItem()
        {
            InitializeComponent();
        }
    }
}
