/* Placeholder for PowerManagement.h of the PowerManagement component (not in the repository): only the markers that PowerManagementPlugin.PostBuild fills per device. */
//{{{externDeclarations}}}
