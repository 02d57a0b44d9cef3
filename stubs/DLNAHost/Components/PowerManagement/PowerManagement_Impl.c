/* Placeholder for PowerManagement_Impl.c of the PowerManagement component (not in the repository): only the markers that PowerManagementPlugin.PostBuild fills per device. */
//{{{patternDefinition}}}

//{{{sampleSetup}}}

void PM_OnSleepState(int sleepState)
{
//{{{event_SleepState_AllPMInstance}}}
}

void PM_OnByeBye()
{
//{{{SendByeBye_AllPMInstance}}}
//{{{secondSendByeBye_AllPMInstance}}}
}

void PM_OnPattern(PM instance)
{
//{{{pCurrentPatternPtr}}}
//{{{pWakePatternPtr}}}
//{{{fnGetPattern}}}
}
