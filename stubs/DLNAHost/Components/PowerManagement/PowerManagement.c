/* Placeholder for PowerManagement.c of the PowerManagement component (not in the repository): only the markers that PowerManagementPlugin.PostBuild fills per device. */
//{{{rootDeviceIncludes}}}

void PM_SetActionHandlers()
{
//{{{actionHandlers}}}
}
