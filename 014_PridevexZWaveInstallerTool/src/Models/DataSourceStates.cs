/*
 * Three states a data source can report: none, updating, or synchronized.
 */
namespace Pridevex.ZWave.InstallerTool.Models
{
    public enum DataSourceStates
    {
        None, Updating,
        StateIsSynchronized
    }
}
