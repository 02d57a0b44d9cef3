/* Placeholder for PowerManagement_Impl.h of the PowerManagement component (not in the repository): only the markers that PowerManagementPlugin.PostBuild fills per device. */
//{{{externDeclarations}}}
//{{{setupDeclarations}}}
