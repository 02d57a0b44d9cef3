namespace Pridevex.ZWave.InstallerTool.Models
{
    public enum DataSourceStates
    {
        StateIsSynchronized
    }
}
