using System.Collections.Generic;
using Pridevex.Framework;

namespace Pridevex.ZWave.InstallerTool.Models {
  public class TopologyMapItemCollection : ObservableCollection<TopologyMapItem> {
    /// <summary>
    /// Removes a specific TopologyMapItem by given Device ID
    /// </summary>
    public void RemoveByDeviceId(byte id) {
      // Removes only the first item whose device has this ID; later items with the same ID stay.
      // When nothing matches, the collection is left unchanged.
      TopologyMapItem item = this.FindByDeviceId(id);
      if (item != null) {
        this.Remove(item);
      }
    }

    /// <summary>
    /// Find a TopologyMapItem by given Device ID
    /// </summary>
    private TopologyMapItem FindByDeviceId(byte id) {
      TopologyMapItem result = null;
      foreach (var item in this) {
        // Items without a Device are skipped instead of compared.
        if (item.Device!=null && item.Device.Id == id) {
          result = item;
          break;
        }
      }

      return result;
    }
  }
}
