using ZWave.ZnifferApplication.Data;
using ZWaveZniffer.Colors;

namespace ZWaveZniffer.ViewModels
{
    /// <summary>
    /// What the traces share: the captured frames and the row colour rules.
    /// </summary>
    public class MainViewModel
    {
        public DataItemsCollection InnerZnifferFrames { get; set; } = new DataItemsCollection();
        public ColorSettings ColorSettings { get; set; }
    }
}
