/*
 * Holds the state of one trace that its view reacts to. It keeps a reference to the shared
 * MainViewModel and creates a filter object of its own. Each setter stores the value and raises
 * PropertyChanged with its name. The highlight setters instead go through IsHighLightChanged, and
 * ScrollToEnd raises a name with no value behind it.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ZWave.ZnifferApplication.Data;
using ZWaveZniffer.Models;

namespace ZWaveZniffer.ViewModels
{
    /// <summary>
    /// View model of one trace. The trace view acts on the names it is notified of: ScrollToItem,
    /// ScrollToEnd, GoToItem, IsHighLightChanged, IsAutoSizeColumns and IsColorize.
    /// </summary>
    public class TraceViewModel : INotifyPropertyChanged
    {
        private object scrollToItem;
        private object goToItem;
        private bool isHighLightChanged;
        private bool isAutoSizeColumns;
        private bool isColorize;
        private byte highlightSourceId;
        private byte highlightDestinationId;
        private List<int> externalLinesForHighLight;
        private IList selectedItems;
        private IntRef selectedItem;
        private IntRef doubleClickedItem;

        /// <summary>
        /// Every trace gets its own new filter state but shares the frames and colour rules of vm.
        /// </summary>
        public TraceViewModel(MainViewModel vm)
        {
            VM = vm;
            FilterSO = new FilterStatusObject();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MainViewModel VM { get; private set; }
        public FilterStatusObject FilterSO { get; private set; }

        public object ScrollToItem
        {
            get { return scrollToItem; }
            // Setters notify without comparing old and new values, so setting the same item again
            // still asks the view to scroll.
            set { scrollToItem = value; Notify("ScrollToItem"); }
        }

        public object GoToItem
        {
            get { return goToItem; }
            set { goToItem = value; Notify("GoToItem"); }
        }

        /// <summary>Set when a highlight changes; the view clears it when it redraws the rows.</summary>
        public bool IsHighLightChanged
        {
            get { return isHighLightChanged; }
            set { isHighLightChanged = value; Notify("IsHighLightChanged"); }
        }

        public bool IsAutoSizeColumns
        {
            get { return isAutoSizeColumns; }
            set { isAutoSizeColumns = value; Notify("IsAutoSizeColumns"); }
        }

        public bool IsColorize
        {
            get { return isColorize; }
            set { isColorize = value; Notify("IsColorize"); }
        }

        public byte HighlightSourceId
        {
            get { return highlightSourceId; }
            // The id setters notify only through IsHighLightChanged; setting source then
            // destination raises "IsHighLightChanged" twice.
            set { highlightSourceId = value; IsHighLightChanged = true; }
        }

        public byte HighlightDestinationId
        {
            get { return highlightDestinationId; }
            set { highlightDestinationId = value; IsHighLightChanged = true; }
        }

        /// <summary>Line numbers highlighted from outside the trace.</summary>
        public List<int> ExternalLinesForHighLight
        {
            get { return externalLinesForHighLight; }
            // The list is kept as given; adding to it later raises no notification, so the view
            // only redraws when the property is set again.
            set { externalLinesForHighLight = value; IsHighLightChanged = true; }
        }

        public IList SelectedItems
        {
            get { return selectedItems; }
            set { selectedItems = value; Notify("SelectedItems"); }
        }

        public IntRef SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; Notify("SelectedItem"); }
        }

        public IntRef DoubleClickedItem
        {
            get { return doubleClickedItem; }
            set { doubleClickedItem = value; Notify("DoubleClickedItem"); }
        }

        /// <summary>Asks the view to show the last row.</summary>
        public void ScrollToEnd()
        {
            // ScrollToEnd has no backing value; the notified name alone is the request.
            Notify("ScrollToEnd");
        }

        private void Notify(string propertyName)
        {
            // The handler is read into a local first, so a subscriber removed between the null
            // test and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
