/* Placeholder for a file of the ProtocolInfoParser component the plug-ins copy into the generated project; the component sources are not in the repository. */
