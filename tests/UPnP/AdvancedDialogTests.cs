/*
 * Opens the MDMD dialog and the PowerManagement form over one shared DLNASettings object, ticks
 * boxes, closes through Accept or Close, and then reads each plug-in's entry from CustomSettings.
 */
using System.Linq;
using System.Windows.Forms;
using DLNABuilder;
using MDMD;
using PowerManagement;
using Xunit;

namespace Tests.UPnP
{
    // The plug-ins' ShowAdvanced dialogs store the boxes in the settings the host hands on.
    public class AdvancedDialogTests
    {
        /// <summary>
        /// Searches only the form's direct child controls. First throws when no control of that
        /// type has text containing the given string.
        /// </summary>
        static T Find<T>(Form form, string text) where T : Control
        {
            return form.Controls.OfType<T>().First(c => c.Text.Contains(text));
        }

        [Fact]
        public void MDMDAcceptAndPowerManagementCloseStoreTheirBoxes()
        {
            var settings = new DLNASettings();
            using (var dialog = new AdvancedDialog(settings))
            {
                dialog.Show();
                Find<CheckBox>(dialog, "Print").Checked = true;
                // Accept stores the boxes. The ones left unticked are stored as false.
                Find<Button>(dialog, "Accept").PerformClick();
            }
            var mdmd = (MDMDProperty)settings.CustomSettings["M-DMD"];
            Assert.True(mdmd.SupportsPrinting);
            Assert.False(mdmd.SupportsPush);

            using (var form = new Advanced(settings))
            {
                form.Show();
                Find<CheckBox>(form, "control point").Checked = true;
                // The settings are read after the form is closed and disposed. Both flags are
                // expected to be true, even though only the control point box was ticked here.
                form.Close();
            }
            var power = (PowerManagementProperty)settings.CustomSettings["PowerManagement"];
            Assert.True(power.isDevice);
            Assert.True(power.isCP);
        }
    }
}
