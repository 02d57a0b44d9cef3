## C header template of EvbeTra. Lines starting with ## are left out; a line %%NAME%% is replaced
## by the generated block: GENERATING_INFO, BASIC_DEVICE_DEFINES, GENERIC_DEVICE_DEFINES,
## COMMAND_CLASS_DEFINES, COMMAND_DEFINES, PARAMETER_DEFINES, FRAME_STRUCTS.
#ifndef _ZW_CLASSCMD_H_
#define _ZW_CLASSCMD_H_

%%GENERATING_INFO%%

/* Basic device types */
%%BASIC_DEVICE_DEFINES%%

/* Generic and specific device types */
%%GENERIC_DEVICE_DEFINES%%

/* Command classes */
%%COMMAND_CLASS_DEFINES%%

/* Commands */
%%COMMAND_DEFINES%%

/* Values of the parameters */
%%PARAMETER_DEFINES%%

/* Frames */
%%FRAME_STRUCTS%%

#endif /* _ZW_CLASSCMD_H_ */
