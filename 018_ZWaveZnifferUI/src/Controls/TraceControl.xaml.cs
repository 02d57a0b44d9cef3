/*
 * Code-behind for a WPF trace grid that follows a TraceViewModel taken from the DataContext. When
 * the DataContext changes, the control moves its PropertyChanged handlers from the current view
 * model to the new one. The view model then drives the grid by raising notifications with specific
 * names, which trigger scrolling, go-to-frame, refresh and column-sizing routines. Row colours are
 * assigned as each row loads, from the view model's colour rules plus its highlight criteria, with
 * brushes cached by colour string. Selection and double clicks flow back to the view model through
 * its properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using ZWaveZniffer.ViewModels;
using System.ComponentModel;
using System.Windows.Threading;
using ZWave.ZnifferApplication.Data;
using ZWaveZniffer.Colors;
using System.Windows.Media.Effects;
using Utils;
using System.Windows.Interop;


namespace ZWaveZnifferUI.Controls
{
    /// <summary>
    /// Interaction logic for TraceControl.xaml
    /// </summary>
    public partial class TraceControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Current view model, assigned when the DataContext becomes a TraceViewModel. The handlers
        /// below read it without a null check, so they rely on the DataContext having been set
        /// first.
        /// </summary>
        private TraceViewModel TVM;

        /// <summary>
        /// Binds the Select All command on the grid to OnSelectAll, which caps how many rows can be
        /// selected.
        /// </summary>
        private CommandBinding selectAllCB;

        public static RoutedUICommand SelectAllCommand
        {
            get { return ApplicationCommands.SelectAll; }
        }

        /// <summary>
        /// Item count at the last scroll-to-end. ScrollToEnd compares against it so repeated
        /// notifications with no new rows don't scroll again. It starts at 0, and an empty grid
        /// never scrolls.
        /// </summary>
        private int lastScrollToIndex;

        #endregion

        public TraceControl()
        {
            InitializeComponent();
            // The binding is added to the grid's own CommandBindings, so Select All issued while
            // the grid has focus reaches OnSelectAll.
            selectAllCB = new CommandBinding(SelectAllCommand, OnSelectAll);
            dataGrid1.CommandBindings.Add(selectAllCB);
            // The view model arrives later through DataContext, so event subscriptions are made in
            // that handler rather than here.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(TraceControl_DataContextChanged);
        }

        #region IF
        
        /// <summary>
        /// Selects every row only when a view model is present and the grid holds at most 10,000
        /// items. With 10,001 or more, it shows a warning and leaves the selection unchanged.
        /// </summary>
        private void OnSelectAll(object sender, ExecutedRoutedEventArgs e) 
        {
            if (TVM != null)
            {
                if (dataGrid1.Items.Count > 10000)
                {
                    MessageBox.Show("Select All cancelled. You can not select more than 10,000 frames. Try to filter the trace to reduce the number of displayed frames", "Z-Wave Zniffer", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    dataGrid1.SelectAll();
                }
            }
        }

        /// <summary>
        /// Background for rows matching any highlight rule. It is applied after the colour rules,
        /// so it overrides them.
        /// </summary>
        public Brush HighLighBrush = Brushes.GreenYellow;

        /// <summary>
        /// Frozen brushes keyed by a colour rule's colour string and filled by GetBrush. Entries
        /// are only ever added.
        /// </summary>
        Dictionary<string, Brush> brushes = new Dictionary<string, Brush>();

        #endregion

        /// <summary>
        /// Unsubscribing goes through the TVM field, which still holds the previous view model at
        /// this point. This stops the old view model from driving the grid after the switch.
        /// </summary>
        private void TraceControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null && e.OldValue is TraceViewModel)
            {
                if (TVM != null)
                {
                    TVM.FilterSO.PropertyChanged -= new PropertyChangedEventHandler(FilterSO_PropertyChanged);
                    TVM.PropertyChanged -= new PropertyChangedEventHandler(TVM_PropertyChanged);
                }
            }
            if (e.NewValue != null && e.NewValue is TraceViewModel)
            {
                TVM = (TraceViewModel)e.NewValue;
                TVM.FilterSO.PropertyChanged += new PropertyChangedEventHandler(FilterSO_PropertyChanged);
                TVM.PropertyChanged +=new PropertyChangedEventHandler(TVM_PropertyChanged);
            }
        }
     
        /// <summary>
        /// Notification names are compared as exact strings, so renaming one of these properties in
        /// the view model silently stops its action. Unmatched names are ignored.
        /// </summary>
        private void TVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ScrollToItem")
            {
                ScrollToInternal();
            }
            else if (e.PropertyName == "ScrollToEnd")
            {
                ScrollToEnd();
            }
            else if (e.PropertyName == "GoToItem")
            {
                GoToFrame();
            }
            else if (e.PropertyName == "IsHighLightChanged")
            {
                IsHighLightChanged();
            }
            else if (e.PropertyName == "IsAutoSizeColumns")
            {
                AutoSizeColumns();
            }
            else if (e.PropertyName == "IsColorize")
            {
                // Refresh regenerates the rows, so LoadingRow runs again and colouring is
                // re-applied or reset to the defaults.
                dataGrid1.Items.Refresh();
            }
        }

        private void FilterSO_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Works in two passes. First every column is set to Auto and layout is forced so
        /// ActualWidth reflects the content. Then each column is pinned to that measured width as a
        /// fixed value, so it stops growing with later rows.
        /// </summary>
        private void AutoSizeColumns()
        {
            foreach (DataGridColumn column in dataGrid1.Columns)
            {
                column.Width = DataGridLength.Auto;
            }
            dataGrid1.UpdateLayout();
            foreach (DataGridColumn column in dataGrid1.Columns)
            {
                column.Width = column.ActualWidth;
            }
        }

        /// <summary>
        /// UpdateLayout runs before ScrollIntoView so the grid has processed the current item list.
        /// An empty grid or a null ScrollToItem does nothing.
        /// </summary>
        private void ScrollToInternal()
        {
            if (dataGrid1.Items.Count > 0)
            {
                dataGrid1.UpdateLayout();
                if (TVM.ScrollToItem != null)
                {
                    dataGrid1.ScrollIntoView(TVM.ScrollToItem);
                }
            }
        }

        /// <summary>
        /// Example: with 500 items, it scrolls to the item at index 499 and records 500. Another
        /// notification while the count is still 500 does nothing until the count changes.
        /// </summary>
        private void ScrollToEnd()
        {
            Int32 Cnt = dataGrid1.Items.Count;
            if (Cnt > 0 && Cnt != lastScrollToIndex)
            {
                dataGrid1.UpdateLayout();
                dataGrid1.ScrollIntoView(dataGrid1.Items[Cnt - 1]);
                lastScrollToIndex = Cnt;
            }
        }


        /// <summary>
        /// Acts only while the view model's flag is set and clears it before refreshing. If
        /// clearing raises the same notification again, the re-entrant call sees false and stops.
        /// </summary>
        private void IsHighLightChanged()
        {
            if (TVM.IsHighLightChanged)
            {
                TVM.IsHighLightChanged = false;
                dataGrid1.Items.Refresh();
            }
        }

        /// <summary>
        /// Scrolls the target item into view and forces layout again so its row container exists.
        /// It then moves keyboard focus onward from that row to mark it.
        /// </summary>
        private void GoToFrame()
        {
            try
            {
                dataGrid1.UpdateLayout();
                dataGrid1.ScrollIntoView(TVM.GoToItem);
                dataGrid1.UpdateLayout();
                // ContainerFromItem returns null when no row container exists for the item, and
                // that case is skipped without a message.
                DataGridRow row = (DataGridRow)dataGrid1.ItemContainerGenerator.ContainerFromItem(TVM.GoToItem);
                if (row != null)
                {
                    row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)); // highlight item
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Both caught exceptions give the same message, formatted with the requested
                // GoToItem.
                MessageBox.Show(Tools.FormatStr("There is no element with Line Number = {0} in the trace", TVM.GoToItem));
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show(Tools.FormatStr("There is no element with Line Number = {0} in the trace", TVM.GoToItem));
            }
        }

        /// <summary>
        /// This event handler is set for the DataGrid. 
        /// When a new row is loading the color for this row is set depending on the color settings.
        /// The color for highlighting of frames is also set here.
        /// </summary>
        private void dataGrid1_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows may be bound to a DataItem directly or to an IntRef resolved through the frame
            // store. Anything else stays Empty, and the row's colours are left as they are.
            DataItem di = DataItem.Empty;
            if (e.Row.DataContext is DataItem)
            {
                di = (DataItem)e.Row.DataContext;
            }
            else if (e.Row.DataContext is IntRef)
            {
                di = TVM.VM.InnerZnifferFrames.GetItem((IntRef)e.Row.DataContext);
            }
            if (di.IsNotEmpty)
            {
                // Each rule list is scanned in order, and the first rule whose criteria all match
                // wins. A rule with no criteria set matches every frame. If no rule matches, the
                // row keeps whatever colours it already had.
                if (TVM.IsColorize && TVM.VM.ColorSettings != null)
                {
                    foreach (FrameColor itemFrameColor in TVM.VM.ColorSettings.FrameBackColors)
                    {
                        // A criterion counts only when its Specified flag is set, or for headers
                        // when the code list is non-empty. For example, a rule with only
                        // CrcOk=false matches every frame with a failed CRC, whatever its speed or
                        // header.
                        Boolean Ok = true;
                        if (itemFrameColor.SpeedSpecified) { Ok &= itemFrameColor.Speed == di.Speed; }
                        if (itemFrameColor.CrcOkSpecified) { Ok &= itemFrameColor.CrcOk == di.IsCrcOk; }
                        if (itemFrameColor.HeaderCodes != null && itemFrameColor.HeaderCodes.Count > 0) { Ok &= itemFrameColor.HeaderCodes.Contains(di.HeaderType); }
                        // The wake-up beam criterion compares the rule's flag with whether
                        // WakeupCounter is above 0.
                        if (itemFrameColor.IsWakeUpBeamSpecified) { Ok &= itemFrameColor.IsWakeUpBeam == (di.WakeupCounter > 0); }
                        if (Ok)
                        {
                            e.Row.Background = GetBrush(itemFrameColor);
                            break;
                        }
                    }
                    // Foreground rules are matched independently of the background rules, using
                    // the same criteria.
                    foreach (FrameColor itemFrameColor in TVM.VM.ColorSettings.FrameForeColors)
                    {
                        Boolean Ok = true;
                        if (itemFrameColor.SpeedSpecified) { Ok &= itemFrameColor.Speed == di.Speed; }
                        if (itemFrameColor.CrcOkSpecified) { Ok &= itemFrameColor.CrcOk == di.IsCrcOk; }
                        if (itemFrameColor.HeaderCodes != null && itemFrameColor.HeaderCodes.Count > 0) { Ok &= itemFrameColor.HeaderCodes.Contains(di.HeaderType); }
                        if (itemFrameColor.IsWakeUpBeamSpecified) { Ok &= itemFrameColor.IsWakeUpBeam == (di.WakeupCounter > 0); }
                        if (Ok)
                        {
                            e.Row.Foreground = GetBrush(itemFrameColor);
                            break;
                        }
                    }
                }
                else
                {
                    // Without colourising, every loaded row is reset to black on white.
                    e.Row.Background = Brushes.White;
                    e.Row.Foreground = Brushes.Black;
                }

                // Highlight
                if (TVM.HighlightSourceId > 0 && di.Source == TVM.HighlightSourceId)
                {
                    e.Row.Background = HighLighBrush;
                }
                // An id of 0 disables a highlight check. A frame with several destinations is
                // highlighted if any one of them equals the id.
                if (TVM.HighlightDestinationId > 0 && di.Destination != null && di.Destination.Length > 0  && di.Destination.Contains(TVM.HighlightDestinationId))
                {
                    e.Row.Background = HighLighBrush;
                }
                // External line numbers are matched against the frame's LineNo. Any one of the
                // three checks is enough to highlight a row.
                if(TVM.ExternalLinesForHighLight != null && TVM.ExternalLinesForHighLight.Contains(di.LineNo))
                {
                    e.Row.Background = HighLighBrush;
                }
            }
        }

        /// <summary>
        /// Builds each brush once per colour string with ColorConverter. An unparsable string is
        /// cached as a white brush, so the conversion isn't retried. Brushes are frozen before
        /// caching so one instance can be shared by many rows.
        /// </summary>
        private Brush GetBrush(FrameColor itemFrameColor)
        {
            Brush itemBrush = null;
            if (brushes.ContainsKey(itemFrameColor.Color) == false)
            {
                object colorObj = null;
                try
                {
                    colorObj = ColorConverter.ConvertFromString(itemFrameColor.Color);
                }
                catch (FormatException)
                {
                    colorObj = null;
                }
                if (colorObj is Color)
                {
                    itemBrush = new SolidColorBrush((Color)colorObj);
                }
                else
                {
                    itemBrush = new SolidColorBrush(Colors.White);
                }
                itemBrush.Freeze();
                brushes.Add(itemFrameColor.Color, itemBrush);
            }
            else
            {
                itemBrush = brushes[itemFrameColor.Color];
            }
            return itemBrush;
        }

        /// <summary>
        /// The view model's SelectedItems is set to null first, so assigning the same grid
        /// collection instance again still registers as a change. An empty selection leaves the
        /// view model untouched.
        /// </summary>
        private void dataGrid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataGrid1.SelectedItems != null && dataGrid1.SelectedItems.Count > 0)
            {
                TVM.SelectedItems = null;
                TVM.SelectedItems = dataGrid1.SelectedItems;
                // SelectedItem follows only a single selected IntRef. Selecting several rows
                // clears it.
                if (dataGrid1.SelectedItems.Count == 1)
                {
                    if (dataGrid1.SelectedItems[0] is IntRef)
                    {
                        TVM.SelectedItem = (IntRef)dataGrid1.SelectedItems[0];
                    }
                }
                else
                {
                    TVM.SelectedItem = null;
                }
            }
        }
        
        private void dataGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks from the clicked element up to its enclosing row. Double clicks on headers or
            // empty space find no row and are ignored, as are rows not bound to an IntRef.
            DataGridRow row = ItemsControl.ContainerFromElement((DataGrid)sender, e.OriginalSource as DependencyObject) as DataGridRow;
            if (row != null && row.Item is IntRef)
            {
                TVM.DoubleClickedItem = (IntRef)row.Item;
            }
        }
    }
}
