/*
 * Builds a name-to-value dictionary of the application settings. For each setting it reads the
 * value of the Settings.Default property with the same name through reflection.
 */
using System;
using System.Collections.Generic;
using Pridevex.ZWave.InstallerTool.Properties;

namespace Pridevex.ZWave.InstallerTool.Classes {
  public class SettingsWrapper : Dictionary<String, Object> {

    public SettingsWrapper() {
      Type type = Settings.Default.GetType();
      System.Reflection.PropertyInfo propertyInfo;
      foreach (System.Configuration.SettingsProperty p in Settings.Default.Properties) {
        // A setting whose property lookup or read throws is skipped, and the loop goes on to the
        // next one.
        try {
          propertyInfo = type.GetProperty(p.Name);
          if (propertyInfo != null) {
            // A repeated name overwrites the earlier entry instead of throwing, as Add would.
            if (this.ContainsKey(p.Name)) {
              this[p.Name] = propertyInfo.GetValue(Settings.Default, null);
            }
            else {
              Add(p.Name, propertyInfo.GetValue(Settings.Default, null));
            }
          }
        }
        catch (Exception) {
        }
      }
    }

    public void Synchronize() {
    }
  }
}
