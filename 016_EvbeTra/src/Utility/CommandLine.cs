using System;
using System.Collections.Generic;

namespace EvbeTra.Utility
{
    /// <summary>
    /// A command line handling utility class.
    /// </summary>
    public class CommandLine
    {
        /// <summary>
        /// Parses the specified command line arguments and returns
        /// the named pairs and params in a CommandArgs instance.
        /// </summary>
        /// <param name="arguments">The command line arguments passed into the application.</param>
        /// <returns>CommandArgs that contain the named params.</returns>
        public static CommandArgs Parse(string[] arguments)
        {
            char[] SeparatorChars = new char[] { '=' };
            char[] ValidArgInitiators = new char[] { '-', '/' };

            CommandArgs buildParams = new CommandArgs();
            string nextArg = null;

            // Ensure we add values passed as pairs as a single value
            int iArg = -1;
            nextArg = NextToken(arguments, ref iArg);
            while(null != nextArg)
            {
                if(IsArg(nextArg))
                {
                     // The leading dash or slash and any trailing '=' are stripped, so "/s="
                     // yields the key "s".
                     string argKey = nextArg.TrimStart(ValidArgInitiators).TrimEnd(SeparatorChars);
                    string argValue = null;

                    // it may already be a named pair (ie /tag=c)
                    if(argKey.Contains("="))
                    {
                        string[] argPair = argKey.Split(SeparatorChars, 2);
                        if((2 == argPair.Length) && (argPair[1] != String.Empty))
                        {
                            argKey = argPair[0];
                            argValue = argPair[1];
                        }
                    }
                    // determine if its a switch (ie /b /q /d)
                    if(null == argValue)
                    {
                        // With no inline value, the next non-empty token is taken as the value,
                        // skipping lone "=" tokens.
                        while(true)
                        {
                            string testToken = NextToken(arguments, ref iArg);

                            // no more arguments left in array
                            if(null == testToken)
                            {
                                // A switch at the very end of the arguments gets a null value.
                                break;
                            }

                            // the next token is a new argument, not a value
                            if(IsArg(testToken))
                            {
                                // The look-ahead token is a new switch, so the index steps back to
                                // let the outer loop read it again, and this switch becomes
                                // "true".
                                iArg--;
                                argValue = "true";
                                break;
                            }
                            // drop empty combinations (ie /d =)
                            else if(testToken != "=")
                            {
                                argValue = testToken.TrimStart(SeparatorChars);
                                break;
                            }
                        }
                    }

                    // A key given twice makes Add throw, since each key may appear only once.
                    buildParams.ArgPairs.Add(argKey, argValue);
                }
                else if(nextArg != String.Empty)
                {
                    // this happens when a single value is not quoted (ie ThirdParty\Xyz.fff)
                    buildParams.Params.Add(nextArg);
                }

                nextArg = NextToken(arguments, ref iArg);
            }

            return buildParams;
        }
        /// <summary>
        /// Validates the arguments.
        /// </summary>
        public static bool ValidateArguments(CommandArgs CommandArguments)
        {
            List<string> invalidParameters = new List<string>();
            List<string> missingParameters = new List<string>();

            // check for unsupported params
            foreach(KeyValuePair<string, string> parameter in CommandArguments.ArgPairs)
            {
                // don't validate
                if( (parameter.Key != "c" ) 
                 && (parameter.Key != "h" ) 
                 && (parameter.Key != "s" )
                 && (parameter.Key != "o" )
                 && (parameter.Key != "?" )
                 && (parameter.Key != "help" ))
                {
                    invalidParameters.Add(parameter.Key);
                }
            }

            // check for required params
            if(false == CommandArguments.ArgPairs.ContainsKey("s"))
            {
                missingParameters.Add("s");
            }
            if(false == CommandArguments.ArgPairs.ContainsKey("o"))
            {
                missingParameters.Add("o");            
            }

            // valid, everything passed validation
            if( (0 == invalidParameters.Count) 
             && (0 == missingParameters.Count) )
            {
                return true;
            }

            foreach(string parameter in invalidParameters)
            {
                Console.WriteLine(" Parameter format not correct - \"" + parameter + "\".)");
            }
            foreach(string parameter in missingParameters)
            {
                Console.WriteLine(" Parameter is missing - \"" + parameter + "\".)");
            }
            Console.WriteLine();
            ShowUsage();
            return false;
        }

        #region Private Methods and Attributes
        /// <summary>
        /// There is no reliable way to tell if an arg
        /// was negative hyphen at beginning or a value itself (ie passphrase)
        /// </summary>
        private static bool IsArg(string arg)
        {
            return arg.StartsWith("-") || arg.StartsWith("/");
        }
        private static string NextToken(string[] args, ref int ii)
        {
            // The index is advanced before reading, so the caller starts it at -1 to read the
            // first argument.
            ii++;

            while(ii < args.Length)
            {
                // Tokens are trimmed and blank ones skipped, so a whitespace-only argument is
                // never returned.
                string token = args[ii].Trim();
                if(token != String.Empty)
                {
                    return token;
                }
                ii++;

                // dont allow args with more than 100 params
                if(100 < ii)
                {
                    break;
                }
            }

            return null;
        }
        private static List<string> GetUsageMessage()
        {
            List<string> usageList = new List<string>();
            usageList.Add(" ");
            usageList.Add(" Generates C header file and/or C# class file on basis of Pridevex XML ");
            usageList.Add(" which contains the definitions for Z-Wave devices and command classes.");
            usageList.Add(" ");            
            usageList.Add(" Usage:");
            usageList.Add(" ZWaveXMLEditor.exe /s source_xml_filename /o output_filename [/h | /c]");
            usageList.Add(" ");
            usageList.Add(" Available switches:");
            usageList.Add(" /s source_xml_filename - the source XML file");
            usageList.Add(" /o output_filename     - the output file");
            usageList.Add(" /h                     - generate C header file (.h)");
            usageList.Add(" /c                     - generate C# class file (.cs)");

            return usageList;
        }
        internal static void ShowUsage()
        {
            List<string> usage = GetUsageMessage();

            if (null != usage)
            {
                foreach (string line in usage)
                {
                    Console.WriteLine(line);
                }
            }

            return;
        }
        #endregion
    }
}
