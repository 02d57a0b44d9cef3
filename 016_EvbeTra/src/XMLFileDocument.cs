/*
 * Loads an XML file into an XmlDocument, validating it against a schema only when the schema file
 * exists, and returns the loaded markup through outputXml. It then clears the three sorted lists
 * and refills them from the root element's cmd_class, bas_dev and gen_dev children, keyed by each
 * object's GetTreeText. If loading throws, the returned flag becomes false and the lists stay
 * empty.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;

// Import framework namespaces.
using System.Xml.Schema;

#endregion

namespace EvbeTra
{
    public class XmlFileDocument
    {
        /// <summary>
        /// docOk is an input as well as the result, so a caller passing false gets the lists
        /// cleared but never filled.
        /// </summary>
        public static bool ReadXml(bool docOk, string optionsXMLSchemaFile, string xmlFileName, ValidationEventHandler ValidationCallBack, ref SortedList<string, BasicDevice> basicDeviceList, ref SortedList<string, GenericDevice> genericDeviceList, ref SortedList<string, CommandClass> commandClassList, ref string outputXml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlReader xmlReader;
            if (System.IO.File.Exists(optionsXMLSchemaFile))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                XmlSchemaSet XMLSchemaSet = new XmlSchemaSet();
                XmlTextReader schemaReader = new XmlTextReader(optionsXMLSchemaFile);
                // With no resolver, the schema reader does not fetch external resources that the
                // schema refers to.
                schemaReader.XmlResolver = null;
                // A null target namespace makes the set use the schema's own targetNamespace.
                XMLSchemaSet.Add(null, schemaReader);
   
                settings.Schemas.Add(XMLSchemaSet);
                // Without a handler, schema validation errors throw during Load, which the catch
                // below turns into docOk false, and warnings go unreported.
                if (ValidationCallBack != null)
                    settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
                // Warnings reach the callback as well as errors, but only errors stop the load
                // when no handler is attached.
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationType = ValidationType.Schema;
                xmlReader = XmlReader.Create(xmlFileName, settings);
            }
            else
                xmlReader = XmlReader.Create(xmlFileName);

            try
            {
                xmlDoc.Load(xmlReader);
            }    
            catch
            {
                // Any exception from Load is absorbed here and reported only through the returned
                // flag.
                docOk = false;
            }        
            // Set even after a failed load, so it holds whatever the document contains at that
            // point.
            outputXml = xmlDoc.InnerXml;


            // Cleared before the docOk check so a failed load leaves no entries from an earlier
            // call.
            commandClassList.Clear();
            basicDeviceList.Clear();
            genericDeviceList.Clear();

            if (docOk)
            {
                foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    // Element names are compared in lower case, so CMD_CLASS and cmd_class both
                    // match; other elements, comments and text nodes fall through.
                    switch (node.Name.ToLower())
                    {
                        #region Getting Command Classes from XML file

                        case "cmd_class":
                            CommandClass commandClass = new CommandClass(node);
                            // On a duplicate tree text the first object is kept and each later one
                            // is only logged as an error.
                            if (commandClassList.ContainsKey(commandClass.GetTreeText()) == true)
                            {
                                string errorString = String.Format(Properties.Resources.OpenErrorCCExists, commandClass.GetTreeText());
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error,
                                    SystemLogSingleton.Action.FileOpen, errorString);
                            }
                            else
                                commandClassList.Add(commandClass.GetTreeText(), commandClass);
                            break;

                            #endregion

                        #region Getting Basic Device from XML file

                        case "bas_dev":
                            BasicDevice basicDevice = new BasicDevice(node);
                            if (basicDeviceList.ContainsKey(basicDevice.GetTreeText()) == true)
                            {
                                string errorString = String.Format(Properties.Resources.OpenErrorBasDevExists, basicDevice.GetTreeText());
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error,
                                    SystemLogSingleton.Action.FileOpen, errorString);
                            }
                            else
                                basicDeviceList.Add(basicDevice.GetTreeText(), basicDevice);
                            break;

                            #endregion

                        #region Getting Generic Device from XML file

                        case "gen_dev":
                            GenericDevice genericDevice = new GenericDevice(node);
                            if (genericDeviceList.ContainsKey(genericDevice.GetTreeText()) == true)
                            {
                                string errorString = String.Format(Properties.Resources.OpenErrorGenDevExists, genericDevice.GetTreeText());
                                SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error,
                                    SystemLogSingleton.Action.FileOpen, errorString);
                            }
                            else
                                genericDeviceList.Add(genericDevice.GetTreeText(), genericDevice);
                            break;

                            #endregion
                    }
                }
            }
            xmlReader.Close();
            // True only if docOk came in true and the document loaded without an exception.
            return docOk;
        }
    }
}
