using System.Windows;
using System.Windows.Controls;
using ZWaveZniffer.Models;
using Microsoft.Windows.Controls;
using DatagramView;
using ZWave.ZnifferApplication.Data;
using ZWave.Xml.Application;
using ZWaveZniffer.ViewModels;
using ZWaveZniffer.Colors;
using ZWaveZnifferApplication;
using ZWaveZniffer.DatagramViews;


namespace ZWaveZnifferUI.Controls
{
    /// <summary>
    /// Interaction logic for TraceTabItem.xaml
    /// </summary>
    public partial class TraceTabItem : TabItem
    {
        /// <summary>
        /// Tab that hosts a single TraceControl; the trace view model reaches it through the
        /// inherited DataContext.
        /// </summary>
        public TraceTabItem()
        {
            InitializeComponent();
        }
    }
}
