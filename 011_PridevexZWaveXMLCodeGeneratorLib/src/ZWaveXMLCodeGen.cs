/*
 * Turns a command-class XML description into C# source text by building a CodeDom graph. The XML
 * is deserialized into the model types. BuildXMLGraph then emits one namespace holding three
 * singleton catalogue classes (basic devices, generic devices, command classes) and a
 * FrameGenerator class. FrameGenerator's static methods build byte frames by looking entries up in
 * the command-class catalogue. Each catalogue gets a name enum, one read-only property per XML
 * entry initialized with a nested data object, and lookup methods. Emitted constructors take their
 * parameters in the order the data class's properties were declared, so every emitted object
 * creation must pass arguments in that same order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.CodeDom;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Pridevex.ZWave.XMLCodeGeneratorLibrary.Model;
using System.CodeDom.Compiler;

namespace Pridevex.ZWave.XMLCodeGeneratorLibrary
{
    /// <summary>
    /// Every member is static and works only on fresh CodeDom objects, so calls can be repeated in
    /// any order without shared state. The Generate helpers return or fill CodeTypeDeclaration
    /// objects that the caller adds to the namespace or nests inside another declaration. That
    /// nesting is what lets emitted text such as Command.ParameterByte and
    /// CommandClasses.CommandClass resolve.
    /// </summary>
    public class ZWaveXMLCodeGen
    {
        /// <summary>
        /// Name of the enum nested in each catalogue class and the parameter type of every emitted
        /// static FindByName. The emitted FindByKey bodies and the frame methods spell "Types." and
        /// "CommandClasses.Types." as literal text, so renaming this constant alone makes the
        /// output fail to compile.
        /// </summary>
        private const string NAME_ENUM = "Types";
        /// <summary>
        /// Name of the enum nested in GenericDevices that lists each specific device name once. The
        /// emitted FindSpecificByName takes it as its parameter type.
        /// </summary>
        private const string SPECIFIC_NAME_ENUM = "SpecificDeviceTypes";
        /// <summary>
        /// Name of the enum nested in CommandClasses that lists each command name once across all
        /// classes. FindCommandByName takes it as its parameter type, and the frame methods refer
        /// to it through the literal prefix "CommandClasses.CommandTypes.".
        /// </summary>
        private const string COMMAND_NAME_ENUM = "CommandTypes";
      
       
        /// <summary>
        /// Deserializes the XML text into the model and hands it to the model overload. Malformed
        /// XML, or XML that does not map onto XmlCommandClasses, makes XmlSerializer.Deserialize
        /// throw InvalidOperationException, which reaches the caller unchanged.
        /// </summary>
        public static CodeCompileUnit BuildXMLGraph(string inputFileContent)
        {
            XmlCommandClasses cmdClasses = null;
            using (TextReader tr = new StringReader(inputFileContent))   
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTD declarations are skipped rather than processed. With no resolver set on the
                // next line, external entities and references are not fetched while reading.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                // The root type fixes the expected XML shape; every model class used below is
                // reached through XmlCommandClasses.
                XmlSerializer ser = new XmlSerializer(typeof(XmlCommandClasses));
                using (XmlReader xmlReader = XmlReader.Create(tr, settings))
                {
                    cmdClasses = (XmlCommandClasses)ser.Deserialize(xmlReader);
                }
                tr.Close();
            }
            return BuildXMLGraph(cmdClasses);
        }

        /// <summary>
        /// Builds the whole graph from an already parsed model. FrameGenerator's emitted methods
        /// call CommandClasses.FindByName, so both types must be built from the same list and
        /// placed in the same namespace. A null cmdClasses throws NullReferenceException at the
        /// first property access; GenerateCode checks for null before calling this.
        /// </summary>
        public static CodeCompileUnit BuildXMLGraph(XmlCommandClasses cmdClasses)
        {
            CodeCompileUnit unit = new CodeCompileUnit();
            // All emitted types share this namespace, and generated references such as
            // CommandClasses.Types are written relative to it.
            CodeNamespace ns = new CodeNamespace("Pridevex.ZWave");
            unit.Namespaces.Add(ns);

            // These imports let emitted code use short names. The device and command types refer
            // to List<T> only by text, so the System.Collections.Generic import must stay for the
            // output to compile.
            ns.Imports.Add(new CodeNamespaceImport("System"));
            ns.Imports.Add(new CodeNamespaceImport("System.Data"));
            ns.Imports.Add(new CodeNamespaceImport("System.Reflection"));
            ns.Imports.Add(new CodeNamespaceImport("System.Xml.Serialization"));
            ns.Imports.Add(new CodeNamespaceImport("System.Collections.Generic"));

            // Each singleton shell (private constructor, static instance, Instance property) is
            // created first and then filled with the enum, the entry properties and the nested
            // data classes.
            ns.Types.Add(GenerateBasicDevicesClass(GenerateSingletoneClass("BasicDevices"), cmdClasses.BasicDevices));
            ns.Types.Add(GenerateGenericDevicesClass(GenerateSingletoneClass("GenericDevices"), cmdClasses.DevClasses));
            ns.Types.Add(GenerateCommandClassesClass(GenerateSingletoneClass("CommandClasses"), cmdClasses.CmdClasses));
            
            // FrameGenerator is a plain class rather than a singleton because every method emitted
            // into it is static.
            ns.Types.Add(GenerateFrameGeneratorClass(GenerateClass("FrameGenerator"), cmdClasses.CmdClasses));

            return unit;
        }

        #region Basic Device Generator Code

        /// <summary>
        /// Fills the BasicDevices shell. Each device gets an instance property whose backing field
        /// is initialized with new BasicDevice(readOnly, name, key, help, comment).
        /// GenerateBaseClassDefaultConstructor builds the BasicDevice constructor from the
        /// properties declared below, so this argument order must match their order. Example: key
        /// "0x04" is stripped to "04" and becomes byte 4 in both the enum member and the
        /// constructor call.
        /// </summary>
        private static CodeTypeDeclaration GenerateBasicDevicesClass(CodeTypeDeclaration codeTypeDeclaration, KeyList<ZwBasicDevice> keyList)
        {
            codeTypeDeclaration.Members.Add(GenerateDeviceNamesEnum(NAME_ENUM, keyList));

            foreach (ZwBasicDevice item in keyList)
            {
                // read_only is turned into text and lowercased before bool.Parse, so "True" and
                // "true" both give true. Any other text throws FormatException and stops
                // generation.
                CodeExpression properties = new CodeObjectCreateExpression("BasicDevice", new CodePrimitiveExpression(bool.Parse(item.read_only.ToString().ToLower())),
                                    new CodePrimitiveExpression(item.name), new CodePrimitiveExpression(HexStringToByte(item.key.Replace("0x", ""))),
                                    new CodePrimitiveExpression(item.help), new CodePrimitiveExpression(item.comment));
                // The property name equals the device name, which is also the enum member name.
                // FindByName and FindByKey rely on this to emit Instance.<name> next to
                // Types.<name>.
                GenerateReadOnlyProperty(codeTypeDeclaration, "BasicDevice", item.name, properties);
            }

            CodeTypeDeclaration baseClass = GenerateClass("BasicDevice");
            GenerateReadOnlyProperty(baseClass, "System.Boolean", "ReadOnly", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Name", null);
            GenerateReadOnlyProperty(baseClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Help", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Comment", null);
            // Must run after the five properties are added, because the constructor gets one
            // parameter for each property already present.
            GenerateBaseClassDefaultConstructor(baseClass);
            codeTypeDeclaration.Members.Add(baseClass);
            codeTypeDeclaration.Members.Add(GenerateFindByNameMethod(keyList));
            codeTypeDeclaration.Members.Add(GenerateFindByKeyMethod(keyList));

            return codeTypeDeclaration;
        }
        /// <summary>
        /// Emits a byte-backed enum with one member per device, in list order, each valued from its
        /// parsed key. HexStringToByte reads only the first two hex digits after "0x".
        /// </summary>
        private static CodeTypeDeclaration GenerateDeviceNamesEnum(string enumName, KeyList<ZwBasicDevice> keyList)
        {
            CodeTypeDeclaration codeTypeDeclaration = new CodeTypeDeclaration(enumName);
            codeTypeDeclaration.IsEnum = true;
            codeTypeDeclaration.BaseTypes.Add("System.Byte");

            foreach (ZwBasicDevice node in keyList)
            {
                CodeMemberField enumField = new CodeMemberField(new CodeTypeReference(typeof(byte)), node.name);
                enumField.InitExpression = new CodePrimitiveExpression(HexStringToByte(node.key.Replace("0x", "")));
                codeTypeDeclaration.Members.Add(enumField);
            }
            return codeTypeDeclaration;
        }
        /// <summary>
        /// Emits a static lookup whose body is a flat chain of if statements, one per device, each
        /// comparing key with (byte)Types.&lt;name&gt; and assigning Instance.&lt;name&gt; to
        /// result. There is no early return, so every test runs. When two devices share a key, the
        /// later one in the list wins, and no match returns null.
        /// </summary>
        private static CodeTypeMember GenerateFindByKeyMethod(KeyList<ZwBasicDevice> keyList)
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            method.Name = "FindByKey";
            method.ReturnType = new System.CodeDom.CodeTypeReference("BasicDevice");
            method.Parameters.Add(new CodeParameterDeclarationExpression("System.Byte", "key"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("BasicDevice"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);
            foreach (ZwBasicDevice node in keyList)
            {
                // The enum and property references are raw text emitted verbatim, so each device
                // name must already be a legal C# identifier.
                method.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("key"), CodeBinaryOperatorType.IdentityEquality, new CodeCastExpression("System.Byte", new CodeTypeReferenceExpression("Types." + node.name))), new CodeStatement[] { new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeTypeReferenceExpression("Instance." + node.name)) }));
            }
            // CodeArgumentReferenceExpression only prints the identifier, so this emits return
            // result; for the local variable.
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));
            return method;
        }

        /// <summary>
        /// Same if-chain as FindByKey, but compares name.ToString() with the literal device name. A
        /// match therefore depends on the enum member name equalling the XML name; the last equal
        /// entry wins, and no match yields null.
        /// </summary>
        private static CodeMemberMethod GenerateFindByNameMethod(KeyList<ZwBasicDevice> keyList)
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            method.Name = "FindByName";
            method.ReturnType = new System.CodeDom.CodeTypeReference("BasicDevice");
            method.Parameters.Add(new CodeParameterDeclarationExpression(NAME_ENUM, "name"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("BasicDevice"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);
            foreach (ZwBasicDevice node in keyList)
            {
                method.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("name.ToString()"), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(node.name)), new CodeStatement[] { new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeTypeReferenceExpression("Instance." + node.name)) }));
            }
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));
            return method;
        }

        #endregion

        #region Generic Device Generator Code

        /// <summary>
        /// Fills GenericDevices. While it walks the devices it also fills the SpecificDevice enum:
        /// ProcessSpecificDevices receives one Hashtable and one enum declaration shared by all
        /// generic devices. A specific device name listed under several generic devices therefore
        /// yields a single enum member. That enum declaration is added to the class last, after the
        /// loop has filled it.
        /// </summary>
        private static CodeTypeDeclaration GenerateGenericDevicesClass(CodeTypeDeclaration codeTypeDeclaration, KeyList<ZwDevClass> keyList)
        {
            codeTypeDeclaration.Members.Add(GenerateDeviceNamesEnum(NAME_ENUM, keyList));
            // Holds the specific device names already written to the enum; it lives only for this
            // call.
            Hashtable specificDeviceNames = new Hashtable();
            CodeTypeDeclaration specificDeviceEnumDeclaration = new CodeTypeDeclaration(SPECIFIC_NAME_ENUM);
            // No base type and no member values are set, so the C# compiler numbers the members
            // from 0 in insertion order. The lookups match on the member name, not its value.
            specificDeviceEnumDeclaration.IsEnum = true;

            foreach (ZwDevClass device in keyList)
            {
                // Arguments follow the GenericDevice property order declared below: readOnly,
                // name, key, help, comment, then the specific device list, or null when the device
                // has none.
                CodeExpression properties = new CodeObjectCreateExpression("GenericDevice", 
                                                new CodePrimitiveExpression(bool.Parse(device.read_only.ToString().ToLower())),
                                                new CodePrimitiveExpression(device.name), 
                                                new CodePrimitiveExpression(HexStringToByte(device.key.Replace("0x", ""))), 
                                                new CodePrimitiveExpression(device.help), 
                                                new CodePrimitiveExpression(device.comment), 
                                                ProcessSpecificDevices(device, specificDeviceNames, specificDeviceEnumDeclaration));
                
                GenerateReadOnlyProperty(codeTypeDeclaration, "GenericDevice", device.name, properties);
            }

            CodeTypeDeclaration baseClass = GenerateClass("GenericDevice");
            GenerateReadOnlyProperty(baseClass, "System.Boolean", "ReadOnly", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Name", null);
            GenerateReadOnlyProperty(baseClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Help", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Comment", null);
            GenerateReadOnlyProperty(baseClass, "List<SpecificDevice>", "SpecificDevices", null);
            GenerateBaseClassDefaultConstructor(baseClass);
            // Added after the constructor is built; that does not matter, because
            // GenerateBaseClassDefaultConstructor only turns properties into parameters.
            baseClass.Members.Add(GenerateFindSpecificByNameMethod());
            baseClass.Members.Add(GenerateFindSpecificByKeyMethod());
            codeTypeDeclaration.Members.Add(baseClass);

            CodeTypeDeclaration specificBaseClass = GenerateClass("SpecificDevice");
            GenerateReadOnlyProperty(specificBaseClass, "System.String", "Name", null);
            GenerateReadOnlyProperty(specificBaseClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(specificBaseClass, "System.String", "Help", null);
            GenerateReadOnlyProperty(specificBaseClass, "System.String", "Comment", null);
            GenerateBaseClassDefaultConstructor(specificBaseClass);
            codeTypeDeclaration.Members.Add(specificBaseClass);
            codeTypeDeclaration.Members.Add(GenerateFindByNameMethod(keyList));
            codeTypeDeclaration.Members.Add(GenerateFindByKeyMethod(keyList));
            codeTypeDeclaration.Members.Add(specificDeviceEnumDeclaration);

            return codeTypeDeclaration;
        }

        /// <summary>
        /// Emits an instance method on GenericDevice that scans its SpecificDevices list and
        /// returns the first entry whose Name equals name.ToString(). The loop test checks the list
        /// for null before reading Count, joined with &amp;&amp;, so a device without specific
        /// devices returns null. Unlike the static catalogue lookups, this one returns at the first
        /// match.
        /// </summary>
        private static CodeMemberMethod GenerateFindSpecificByNameMethod()
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public;
            method.Name = "FindSpecificByName";
            method.ReturnType = new System.CodeDom.CodeTypeReference("SpecificDevice");
            method.Parameters.Add(new CodeParameterDeclarationExpression(SPECIFIC_NAME_ENUM, "name"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("SpecificDevice"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);
            CodeVariableDeclarationStatement iterator = new CodeVariableDeclarationStatement(typeof(int), "i");
            method.Statements.Add(iterator);

            // CodeIterationStatement takes statements, not a declaration, for its init and step
            // parts. That is why i is declared just above and the loop is emitted as for (i = 0;
            // ...; i = (i + 1)).
            CodeStatement initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodePrimitiveExpression(0));
            CodeExpression testExpression = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("SpecificDevices"), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)), CodeBinaryOperatorType.BooleanAnd,
                new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan,
                new CodeTypeReferenceExpression("SpecificDevices.Count")));
            CodeStatement iterateExpression = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
                CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement whileLoop = new CodeIterationStatement(initIterator, testExpression, iterateExpression,
                new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("SpecificDevices[i].Name"), CodeBinaryOperatorType.IdentityEquality, new CodeVariableReferenceExpression("name.ToString()")),
                    new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeVariableReferenceExpression("SpecificDevices[i]")), new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result"))));
            method.Statements.Add(whileLoop);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));

            return method;
        }
        /// <summary>
        /// Same scan as FindSpecificByName, but compares each entry's Key byte with key. The first
        /// match is returned, otherwise null.
        /// </summary>
        private static CodeMemberMethod GenerateFindSpecificByKeyMethod()
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public;
            method.Name = "FindSpecificByKey";
            method.ReturnType = new System.CodeDom.CodeTypeReference("SpecificDevice");
            method.Parameters.Add(new CodeParameterDeclarationExpression("System.Byte", "key"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("SpecificDevice"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);
            CodeVariableDeclarationStatement iterator = new CodeVariableDeclarationStatement(typeof(int), "i");
            method.Statements.Add(iterator);

            CodeStatement initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodePrimitiveExpression(0));
            CodeExpression testExpression = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("SpecificDevices"), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)), CodeBinaryOperatorType.BooleanAnd,
                new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan,
                new CodeTypeReferenceExpression("SpecificDevices.Count")));
            CodeStatement iterateExpression = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
                CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement whileLoop = new CodeIterationStatement(initIterator, testExpression, iterateExpression,
                new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("SpecificDevices[i].Key"), CodeBinaryOperatorType.IdentityEquality, new CodeVariableReferenceExpression("key")),
                    new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeVariableReferenceExpression("SpecificDevices[i]")), new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result"))));
            method.Statements.Add(whileLoop);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));

            return method;
        }

        /// <summary>
        /// Builds the constructor argument holding a generic device's specific devices. It is null
        /// when there are none, otherwise new List&lt;SpecificDevice&gt;(new SpecificDevice[]
        /// {...}) with the entries in XML order. As a side effect, names not yet in
        /// specificDeviceNames are appended to the shared enum declaration, so the enum grows
        /// across calls in the order the devices are processed.
        /// </summary>
        private static CodeExpression ProcessSpecificDevices(ZwDevClass device, Hashtable specificDeviceNames, CodeTypeDeclaration specificDeviceEnumDeclaration)
        {
            CodeExpression result = new CodePrimitiveExpression(null);

            if (device.SpecDevs.Count > 0)
            {
                List<CodeExpression> devicesExpressionList = new List<CodeExpression>();
                foreach (ZwSpecDev specificDevice in device.SpecDevs)
                {
                    // Hashtable.Contains tests keys; each name is stored as both key and value.
                    if (!specificDeviceNames.Contains(specificDevice.name))
                    {
                        // No InitExpression, so this member's value is the next sequential number
                        // the compiler assigns.
                        CodeMemberField enumField = new CodeMemberField(new CodeTypeReference(typeof(byte)), specificDevice.name); 
                        specificDeviceEnumDeclaration.Members.Add(enumField);
                        specificDeviceNames.Add(specificDevice.name, specificDevice.name);
                    }

                    // The argument order name, key, help, comment matches the SpecificDevice
                    // property order declared in GenerateGenericDevicesClass.
                    devicesExpressionList.Add(new CodeObjectCreateExpression("SpecificDevice", new CodePrimitiveExpression(specificDevice.name),
                                        new CodePrimitiveExpression(HexStringToByte(specificDevice.key.Replace("0x", ""))), 
                                        new CodePrimitiveExpression(specificDevice.help), new CodePrimitiveExpression(specificDevice.comment)));
                }
                string constantSpecificDeviceEnumName = "List<SpecificDevice>";
                
                // Passing an array to the List<T> constructor keeps the whole list a single
                // expression, so it can sit inside the enclosing constructor call.
                result = new CodeObjectCreateExpression(constantSpecificDeviceEnumName, new CodeArrayCreateExpression("SpecificDevice", devicesExpressionList.ToArray()));
            }
            return result;
        }

        /// <summary>
        /// Generic device overload with the same shape as the basic device enum: byte base type,
        /// and one member per entry valued by its parsed key.
        /// </summary>
        private static CodeTypeDeclaration GenerateDeviceNamesEnum(string enumName, KeyList<ZwDevClass> keyList)
        {
            CodeTypeDeclaration codeTypeDeclaration = new CodeTypeDeclaration(enumName);
            codeTypeDeclaration.IsEnum = true;
            codeTypeDeclaration.BaseTypes.Add("System.Byte");

            foreach (ZwDevClass node in keyList)
            {
                CodeMemberField enumField = new CodeMemberField(new CodeTypeReference(typeof(byte)), node.name);
                enumField.InitExpression = new CodePrimitiveExpression(HexStringToByte(node.key.Replace("0x", "")));
                codeTypeDeclaration.Members.Add(enumField);
            }

            return codeTypeDeclaration;
        }
        /// <summary>
        /// Generic device key lookup: a flat if-chain over all devices in which the last matching
        /// key wins; returns null when nothing matches.
        /// </summary>
        private static CodeTypeMember GenerateFindByKeyMethod(KeyList<ZwDevClass> keyList)
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            method.Name = "FindByKey";
            method.ReturnType = new System.CodeDom.CodeTypeReference("GenericDevice");
            method.Parameters.Add(new CodeParameterDeclarationExpression("System.Byte", "key"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("GenericDevice"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);
            foreach (ZwDevClass node in keyList)
            {
                method.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("key"), CodeBinaryOperatorType.IdentityEquality, new CodeCastExpression("System.Byte", new CodeTypeReferenceExpression("Types." + node.name))), new CodeStatement[] { new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeTypeReferenceExpression("Instance." + node.name)) }));
            }
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));
            return method;
        }

        /// <summary>
        /// Generic device name lookup: compares the text of the enum value with each device name;
        /// the last match wins.
        /// </summary>
        private static CodeMemberMethod GenerateFindByNameMethod(KeyList<ZwDevClass> keyList)
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            method.Name = "FindByName";
            method.ReturnType = new System.CodeDom.CodeTypeReference("GenericDevice");
            method.Parameters.Add(new CodeParameterDeclarationExpression(NAME_ENUM, "name"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("GenericDevice"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);
            foreach (ZwDevClass node in keyList)
            {
                method.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("name.ToString()"), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(node.name)), new CodeStatement[] { new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeTypeReferenceExpression("Instance." + node.name)) }));
            }
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));
            return method;
        }

        #endregion

        #region Command Class Code Generator

        /// <summary>
        /// Generates the command classes class
        /// </summary>
        /// <param name="codeTypeDeclaration">command classes code type declaration</param>
        /// <param name="keyList">command classes data objects</param>
        private static CodeTypeDeclaration GenerateCommandClassesClass(CodeTypeDeclaration codeTypeDeclaration, KeyList<ZwCmdClass> keyList)
        {
            // The class name enum uses the versioned names from GetCommandClassName and skips
            // repeats. Two entries with the same name and version produce one member, valued from
            // the first entry's key.
            codeTypeDeclaration.Members.Add(GenerateCommandClassNamesEnum(NAME_ENUM, keyList));

            // Shared across all command classes, so each command name enters CommandTypes once
            // even when several classes or versions define it.
            Hashtable commandNames = new Hashtable();
            CodeTypeDeclaration commandNameEnumDeclaration = new CodeTypeDeclaration(COMMAND_NAME_ENUM);
            commandNameEnumDeclaration.IsEnum = true;

            foreach (ZwCmdClass cmdClass in keyList)
            {
                // Arguments follow the CommandClass property order declared below: readOnly,
                // versioned name, key, help, version text, comment, then the command list or null.
                // The version is passed as the original string, not as the number used to build
                // the name.
                CodeExpression properties = new CodeObjectCreateExpression("CommandClass", new CodePrimitiveExpression(bool.Parse(cmdClass.read_only.ToString().ToLower())),
                                                new CodePrimitiveExpression(GetCommandClassName(cmdClass)), 
                                                new CodePrimitiveExpression(HexStringToByte(cmdClass.key.Replace("0x", ""))), 
                                                new CodePrimitiveExpression(cmdClass.help), 
                                                new CodePrimitiveExpression(cmdClass.version), 
                                                new CodePrimitiveExpression(cmdClass.comment), 
                                                ProcessCommands(cmdClass, commandNames, commandNameEnumDeclaration));

                // The property takes the versioned name, so a class CC_FOO at versions 2 and 3
                // becomes two properties, CC_FOO_V2 and CC_FOO_V3.
                GenerateReadOnlyProperty(codeTypeDeclaration, "CommandClass", GetCommandClassName(cmdClass), properties);
            }

            CodeTypeDeclaration baseClass = GenerateClass("CommandClass");
            GenerateReadOnlyProperty(baseClass, "System.Boolean", "ReadOnly", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Name", null);
            GenerateReadOnlyProperty(baseClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Help", null);
            // The lowercase property name yields the field mversion and the constructor parameter
            // version, since FirstCharToLower leaves the name unchanged.
            GenerateReadOnlyProperty(baseClass, "System.String", "version", null);
            GenerateReadOnlyProperty(baseClass, "System.String", "Comment", null);
            GenerateReadOnlyProperty(baseClass, "List<Command>", "Commands", null);
            baseClass.Members.Add(GenerateFindCommandByNameMethod());
            baseClass.Members.Add(GenerateFindCommandByKeyMethod());
            // Runs after the two lookup methods are added; only properties become constructor
            // parameters, so the methods' position has no effect.
            GenerateBaseClassDefaultConstructor(baseClass);
            codeTypeDeclaration.Members.Add(baseClass);

            CodeTypeDeclaration commandBaseClass = GenerateClass("Command");
            GenerateReadOnlyProperty(commandBaseClass, "System.String", "Name", null);
            GenerateReadOnlyProperty(commandBaseClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(commandBaseClass, "System.String", "Help", null);
            GenerateReadOnlyProperty(commandBaseClass, "System.String", "Comment", null);
            // These types carry the Command. prefix because the two calls below nest ParameterBase
            // and VariantGroup inside Command.
            GenerateReadOnlyProperty(commandBaseClass, "List<Command.ParameterBase>", "Parameters", null);
            GenerateReadOnlyProperty(commandBaseClass, "List<Command.VariantGroup>", "VariantGroups", null);
            GenerateBaseClassDefaultConstructor(commandBaseClass);
            GenerateParameterBaseClasses(commandBaseClass);
            GenerateVariantGroupBaseClasses(commandBaseClass);
            commandBaseClass.Members.Add(GenerateFindParameterByNameMethod());
            codeTypeDeclaration.Members.Add(commandBaseClass);
            // CommandClasses gets only the name lookup at class level. The frame methods use it
            // together with CommandClass.FindCommandByName.
            codeTypeDeclaration.Members.Add(GenerateFindByNameMethod(keyList));
            codeTypeDeclaration.Members.Add(commandNameEnumDeclaration);

            return codeTypeDeclaration;
        }

        /// <summary>
        /// Declares Command.VariantGroup. In property order, its constructor parameters are name,
        /// key, variantKey, paramOffset, sizeMask, sizeOffset, typeHashcode, comment, parameters,
        /// which is the argument order ProcessVariantGroups emits.
        /// </summary>
        private static void GenerateVariantGroupBaseClasses(CodeTypeDeclaration commandBaseClass)
        {
            CodeTypeDeclaration variatGroupBaseClass = GenerateClass("VariantGroup");
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.String", "Name", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.Byte", "VariantKey", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.Byte", "ParamOffset", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.Byte", "SizeMask", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.Byte", "SizeOffset", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.Byte", "TypeHashcode", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "System.String", "Comment", null);
            GenerateReadOnlyProperty(variatGroupBaseClass, "List<Command.ParameterBase>", "Parameters", null);
            GenerateBaseClassDefaultConstructor(variatGroupBaseClass);
            commandBaseClass.Members.Add(variatGroupBaseClass);
        }

        /// <summary>
        /// Declares ParameterBase and thirteen subclasses nested in Command, plus the small value
        /// classes they carry. PrepareBaseConstructor copies ParameterBase's constructor for each
        /// subclass, so every subclass takes key, name, type, typeHashcode, comment and passes them
        /// to base(...). Each subclass then takes its own extra arguments and assigns them to the
        /// m-fields made by GenerateReadOnlyProperty. ProcessParameter must emit its arguments in
        /// that same order.
        /// </summary>
        private static void GenerateParameterBaseClasses(CodeTypeDeclaration commandBaseClass)
        {
            CodeTypeDeclaration parameterBaseClass = GenerateClass("ParameterBase");
            CodeTypeDeclaration parameterByteClass = GenerateClass("ParameterByte");
            CodeTypeDeclaration parameterWordClass = GenerateClass("ParameterWord");
            CodeTypeDeclaration parameterDwordClass = GenerateClass("ParameterDword");
            CodeTypeDeclaration parameterBit24Class = GenerateClass("ParameterBit24");
            CodeTypeDeclaration parameterArrayClass = GenerateClass("ParameterArray");
            CodeTypeDeclaration parameterBitmaskClass = GenerateClass("ParameterBitmask");
            CodeTypeDeclaration parameterStructByteClass = GenerateClass("ParameterStructByte");
            CodeTypeDeclaration parameterEnumClass = GenerateClass("ParameterEnum");
            CodeTypeDeclaration parameterEnumArrayClass = GenerateClass("ParameterEnumArray");
            CodeTypeDeclaration parameterMultiArrayClass = GenerateClass("ParameterMultiArray");
            CodeTypeDeclaration parameterMarkerClass = GenerateClass("ParameterMarker");
            CodeTypeDeclaration parameterConstClass = GenerateClass("ParameterConst");
            CodeTypeDeclaration parameterVariantClass = GenerateClass("ParameterVariant");

            GenerateReadOnlyProperty(parameterBaseClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(parameterBaseClass, "System.String", "Name", null);
            GenerateReadOnlyProperty(parameterBaseClass, "System.String", "Type", null);
            GenerateReadOnlyProperty(parameterBaseClass, "System.Byte", "TypeHashcode", null);
            GenerateReadOnlyProperty(parameterBaseClass, "System.String", "Comment", null);
            // The returned constructor is kept because every subclass copies its parameter list.
            // It has to be built after the five base properties exist.
            CodeConstructor parameterBaseClassConstructor = GenerateBaseClassDefaultConstructor(parameterBaseClass);


            // The base type is given by its simple name; it resolves because ParameterBase and the
            // subclass are both nested in Command.
            parameterByteClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterByteClass, "ValueAttribute", "ValueAttribute", null);
            CodeTypeDeclaration subValuAttrClass = GenerateClass("ValueAttribute");
            GenerateReadOnlyProperty(subValuAttrClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subValuAttrClass, "System.Boolean", "HasDefines", null);
            GenerateReadOnlyProperty(subValuAttrClass, "System.Boolean", "ShowHex", null);
            GenerateBaseClassDefaultConstructor(subValuAttrClass);
            commandBaseClass.Members.Add(subValuAttrClass);
            // Example: the emitted constructor is ParameterByte(byte key, string name, string
            // type, byte typeHashcode, string comment, ValueAttribute valueAttribute), calling
            // base(key, name, type, typeHashcode, comment) and then setting mValueAttribute =
            // valueAttribute.
            CodeConstructor parameterByteClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            parameterByteClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("ValueAttribute"), "valueAttribute"));
            // The assignment target is plain text, so it must equal "m" plus the property name
            // given to GenerateReadOnlyProperty above.
            parameterByteClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mValueAttribute"), new CodeVariableReferenceExpression("valueAttribute")));
            parameterByteClass.Members.Add(parameterByteClassConstructor);
            
          
            parameterWordClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            // The property type Word refers to the nested Command.Word class declared next; the
            // property and its type share the name.
            GenerateReadOnlyProperty(parameterWordClass, "Word", "Word", null);
            CodeConstructor parameterWordClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            CodeTypeDeclaration subWordClass = GenerateClass("Word");
            GenerateReadOnlyProperty(subWordClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subWordClass, "System.Boolean", "HasDefines", null);
            GenerateReadOnlyProperty(subWordClass, "System.Boolean", "ShowHex", null);
            GenerateBaseClassDefaultConstructor(subWordClass);
            commandBaseClass.Members.Add(subWordClass);
            parameterWordClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("Word"), "word"));
            parameterWordClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mWord"), new CodeVariableReferenceExpression("word")));
            parameterWordClass.Members.Add(parameterWordClassConstructor);
            

            parameterDwordClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterDwordClass, "Dword", "Dword", null);
            CodeConstructor parameterDwordClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            CodeTypeDeclaration subDwordClass = GenerateClass("Dword");
            GenerateReadOnlyProperty(subDwordClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subDwordClass, "System.Boolean", "HasDefines", null);
            GenerateReadOnlyProperty(subDwordClass, "System.Boolean", "ShowHex", null);
            GenerateBaseClassDefaultConstructor(subDwordClass);
            commandBaseClass.Members.Add(subDwordClass);
            parameterDwordClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("Dword"), "dWord"));
            parameterDwordClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mDword"), new CodeVariableReferenceExpression("dWord")));
            parameterDwordClass.Members.Add(parameterDwordClassConstructor);
          

            parameterBit24Class.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterBit24Class, "Bit24", "Bit24", null);
            CodeConstructor parameterBit24ClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            CodeTypeDeclaration subBit24Class = GenerateClass("Bit24");
            GenerateReadOnlyProperty(subBit24Class, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subBit24Class, "System.Boolean", "HasDefines", null);
            GenerateReadOnlyProperty(subBit24Class, "System.Boolean", "ShowHex", null);
            GenerateBaseClassDefaultConstructor(subBit24Class);
            commandBaseClass.Members.Add(subBit24Class);
            parameterBit24ClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("Bit24"), "bit24"));
            parameterBit24ClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mBit24"), new CodeVariableReferenceExpression("bit24")));
            parameterBit24Class.Members.Add(parameterBit24ClassConstructor);
            

            parameterArrayClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterArrayClass, "Array", "Array", null);
            CodeConstructor parameterArrayClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            CodeTypeDeclaration subArrayClass = GenerateClass("Array");
            GenerateReadOnlyProperty(subArrayClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subArrayClass, "System.Boolean", "IsASCII", null);
            // Length is a string here; ProcessParameter fills it with the raw len text from the
            // XML.
            GenerateReadOnlyProperty(subArrayClass, "System.String", "Length", null);
            GenerateBaseClassDefaultConstructor(subArrayClass);
            commandBaseClass.Members.Add(subArrayClass);
            parameterArrayClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("Array"), "array"));
            parameterArrayClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mArray"), new CodeVariableReferenceExpression("array")));
            parameterArrayClass.Members.Add(parameterArrayClassConstructor);

            parameterBitmaskClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterBitmaskClass, "Bitmask", "Bitmask", null);
            CodeConstructor parameterBitmaskClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            CodeTypeDeclaration subBitmaskClass = GenerateClass("Bitmask");
            GenerateReadOnlyProperty(subBitmaskClass, "System.Byte", "Key", null);
            // Offset and mask values stay strings and are never parsed; ProcessParameter passes
            // the XML text straight through.
            GenerateReadOnlyProperty(subBitmaskClass, "System.String", "ParamOffset", null);
            GenerateReadOnlyProperty(subBitmaskClass, "System.String", "LengthMask", null);
            GenerateReadOnlyProperty(subBitmaskClass, "System.String", "LengthOffset", null);
            GenerateBaseClassDefaultConstructor(subBitmaskClass);
            commandBaseClass.Members.Add(subBitmaskClass);
            parameterBitmaskClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("Bitmask"), "bitmask"));
            parameterBitmaskClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mBitmask"), new CodeVariableReferenceExpression("bitmask")));
            parameterBitmaskClass.Members.Add(parameterBitmaskClassConstructor);


            parameterStructByteClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            // Three lists; in the emitted call each is null when the XML has no entries of that
            // kind.
            GenerateReadOnlyProperty(parameterStructByteClass, "List<BitField>", "BitFields", null);
            GenerateReadOnlyProperty(parameterStructByteClass, "List<BitFlag>", "BitFlags", null);
            GenerateReadOnlyProperty(parameterStructByteClass, "List<FieldEnum>", "FieldEnums", null);
            CodeConstructor parameterStructByteClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            CodeTypeDeclaration subFieldClass = GenerateClass("BitField");
            GenerateReadOnlyProperty(subFieldClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subFieldClass, "System.String", "FieldName", null);
            GenerateReadOnlyProperty(subFieldClass, "System.Byte", "FieldMask", null);
            GenerateReadOnlyProperty(subFieldClass, "System.Int32", "Shifter", null);
            GenerateBaseClassDefaultConstructor(subFieldClass);
            commandBaseClass.Members.Add(subFieldClass);
            CodeTypeDeclaration subFlagClass = GenerateClass("BitFlag");
            GenerateReadOnlyProperty(subFlagClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subFlagClass, "System.String", "FlagName", null);
            GenerateReadOnlyProperty(subFlagClass, "System.Byte", "FlagMask", null);
            GenerateBaseClassDefaultConstructor(subFlagClass);
            commandBaseClass.Members.Add(subFlagClass);

            CodeTypeDeclaration subFieldEnumClass = GenerateClass("FieldEnum");
            GenerateReadOnlyProperty(subFieldEnumClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subFieldEnumClass, "System.String", "FieldName", null);
            GenerateReadOnlyProperty(subFieldEnumClass, "System.Byte", "FieldMask", null);
            GenerateReadOnlyProperty(subFieldEnumClass, "System.Int32", "Shifter", null);
            GenerateReadOnlyProperty(subFieldEnumClass, "List<string>", "Values", null);
            GenerateBaseClassDefaultConstructor(subFieldEnumClass);
            commandBaseClass.Members.Add(subFieldEnumClass);

            // Parameters and assignments are added in pairs, so the extra constructor arguments
            // come in the order bitFields, bitFlags, fieldEnums, which is the order
            // ProcessParameter uses.
            parameterStructByteClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<BitField>"), "bitFields"));
            parameterStructByteClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mBitFields"), new CodeVariableReferenceExpression("bitFields")));
            parameterStructByteClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<BitFlag>"), "bitFlags"));
            parameterStructByteClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mBitFlags"), new CodeVariableReferenceExpression("bitFlags")));
            parameterStructByteClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<FieldEnum>"), "fieldEnums"));
            parameterStructByteClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mFieldEnums"), new CodeVariableReferenceExpression("fieldEnums")));
            parameterStructByteClass.Members.Add(parameterStructByteClassConstructor);


            parameterEnumClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterEnumClass, "List<EnumValue>", "EnumValues", null);
            CodeTypeDeclaration subEnumValueClass = GenerateClass("EnumValue");
            GenerateReadOnlyProperty(subEnumValueClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subEnumValueClass, "System.String", "Name", null);
            GenerateBaseClassDefaultConstructor(subEnumValueClass);
            commandBaseClass.Members.Add(subEnumValueClass);
            CodeConstructor parameterEnumClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            parameterEnumClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<EnumValue>"), "enumValues"));
            parameterEnumClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mEnumValues"), new CodeVariableReferenceExpression("enumValues")));
            parameterEnumClass.Members.Add(parameterEnumClassConstructor);
           

            // Shares the EnumValue class with ParameterEnum; EnumValue is declared only once,
            // above.
            parameterEnumArrayClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterEnumArrayClass, "List<EnumValue>", "EnumValues", null);
            CodeConstructor parameterEnumArrayClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            parameterEnumArrayClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<EnumValue>"), "enumValues"));
            parameterEnumArrayClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mEnumValues"), new CodeVariableReferenceExpression("enumValues")));
            parameterEnumArrayClass.Members.Add(parameterEnumArrayClassConstructor);


            parameterMultiArrayClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterMultiArrayClass, "ParamDescLoc", "ParamDescLoc", null);
            // Reuses the BitFlag class declared above for ParameterStructByte.
            GenerateReadOnlyProperty(parameterMultiArrayClass, "List<BitFlag>", "BitFlags", null);
            CodeTypeDeclaration subDescLoc = GenerateClass("ParamDescLoc");
            GenerateReadOnlyProperty(subDescLoc, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subDescLoc, "System.Int32", "Param", null);
            GenerateReadOnlyProperty(subDescLoc, "System.String", "ParamDesc", null);
            GenerateReadOnlyProperty(subDescLoc, "System.Int32", "ParamStart", null);
            GenerateBaseClassDefaultConstructor(subDescLoc);
            commandBaseClass.Members.Add(subDescLoc);
            CodeConstructor parameterMultiArrayClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            parameterMultiArrayClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("ParamDescLoc"), "paramDescLoc"));
            parameterMultiArrayClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mParamDescLoc"), new CodeVariableReferenceExpression("paramDescLoc")));
            parameterMultiArrayClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<BitFlag>"), "bitFlags"));
            parameterMultiArrayClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mBitFlags"), new CodeVariableReferenceExpression("bitFlags")));
            parameterMultiArrayClass.Members.Add(parameterMultiArrayClassConstructor);
           

            parameterMarkerClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            // ProcessParameter always passes null for this argument, so emitted marker parameters
            // carry no MarkerConstant object.
            GenerateReadOnlyProperty(parameterMarkerClass, "MarkerConstant", "MarkerConstant", null);
            CodeTypeDeclaration subMarkerConstClass = GenerateClass("MarkerConstant");
            GenerateReadOnlyProperty(subMarkerConstClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subMarkerConstClass, "System.String", "FlagName", null);
            GenerateReadOnlyProperty(subMarkerConstClass, "System.Byte", "FlagMask", null);
            GenerateBaseClassDefaultConstructor(subMarkerConstClass);
            commandBaseClass.Members.Add(subMarkerConstClass);
            CodeConstructor parameterMarkerClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            parameterMarkerClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("MarkerConstant"), "markerConstant"));
            parameterMarkerClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mMarkerConstant"), new CodeVariableReferenceExpression("markerConstant")));
            parameterMarkerClass.Members.Add(parameterMarkerClassConstructor);
            


            parameterConstClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterConstClass, "List<ConstantValue>", "ConstantValues", null);
            CodeTypeDeclaration subConstValueClass = GenerateClass("ConstantValue");
            GenerateReadOnlyProperty(subConstValueClass, "System.Byte", "Key", null);
            GenerateReadOnlyProperty(subConstValueClass, "System.String", "FlagName", null);
            GenerateReadOnlyProperty(subConstValueClass, "System.Byte", "FlagMask", null);
            GenerateBaseClassDefaultConstructor(subConstValueClass);
            commandBaseClass.Members.Add(subConstValueClass);
            CodeConstructor parameterConstClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            parameterConstClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<ConstantValue>"), "constantValues"));
            parameterConstClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mConstantValues"), new CodeVariableReferenceExpression("constantValues")));
            parameterConstClass.Members.Add(parameterConstClassConstructor);
          


            parameterVariantClass.BaseTypes.Add(new CodeTypeReference("ParameterBase"));
            GenerateReadOnlyProperty(parameterVariantClass, "VariantValue", "VariantValue", null);
            CodeTypeDeclaration subVariatValueClass = GenerateClass("VariantValue");
            // ParamOffset and SizeOffset are int values that ProcessParameter parses as decimal,
            // while SizeMask is a byte parsed from hex.
            GenerateReadOnlyProperty(subVariatValueClass, "System.Int32", "ParamOffset", null);
            GenerateReadOnlyProperty(subVariatValueClass, "System.Boolean", "ShowHex", null);
            GenerateReadOnlyProperty(subVariatValueClass, "System.Boolean", "Signed", null);
            GenerateReadOnlyProperty(subVariatValueClass, "System.Byte", "SizeMask", null);
            GenerateReadOnlyProperty(subVariatValueClass, "System.Int32", "SizeOffset", null);
            GenerateBaseClassDefaultConstructor(subVariatValueClass);
            commandBaseClass.Members.Add(subVariatValueClass);
            CodeConstructor parameterVariantClassConstructor = PrepareBaseConstructor(parameterBaseClassConstructor);
            parameterVariantClassConstructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("VariantValue"), "variantValue"));
            parameterVariantClassConstructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mVariantValue"), new CodeVariableReferenceExpression("variantValue")));
            parameterVariantClass.Members.Add(parameterVariantClassConstructor);

            // All members are configured before the classes are added; the order here only sets
            // their order of appearance in the output.
            commandBaseClass.Members.Add(parameterBaseClass);
            commandBaseClass.Members.Add(parameterByteClass);
            commandBaseClass.Members.Add(parameterWordClass);
            commandBaseClass.Members.Add(parameterDwordClass);
            commandBaseClass.Members.Add(parameterBit24Class);
            commandBaseClass.Members.Add(parameterArrayClass);
            commandBaseClass.Members.Add(parameterBitmaskClass);
            commandBaseClass.Members.Add(parameterStructByteClass);
            commandBaseClass.Members.Add(parameterEnumClass);
            commandBaseClass.Members.Add(parameterEnumArrayClass);
            commandBaseClass.Members.Add(parameterMultiArrayClass);
            commandBaseClass.Members.Add(parameterMarkerClass);
            commandBaseClass.Members.Add(parameterConstClass);
            commandBaseClass.Members.Add(parameterVariantClass);
      }

       
        /// <summary>
        /// Copies the base constructor's parameters into a new public constructor and forwards each
        /// one by name to base(...). Each subclass gets its own new parameter collection, so the
        /// parameters it adds afterwards stay out of ParameterBase and the other subclasses.
        /// </summary>
        private static CodeConstructor PrepareBaseConstructor(CodeConstructor baseConstructor)
        {
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;

            foreach (CodeParameterDeclarationExpression parameter in baseConstructor.Parameters)
            {
                constructor.Parameters.Add(new CodeParameterDeclarationExpression(parameter.Type, parameter.Name));
                constructor.BaseConstructorArgs.Add(new CodeVariableReferenceExpression(parameter.Name));
            }
            return constructor;
        }

        /// <summary>
        /// Command class name lookup. The compared literal and the returned property both come from
        /// GetCommandClassName, so versioned names such as CC_FOO_V2 match exactly. The last match
        /// wins; no match returns null.
        /// </summary>
        private static CodeMemberMethod GenerateFindByNameMethod(KeyList<ZwCmdClass> keyList)
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            method.Name = "FindByName";
            method.ReturnType = new System.CodeDom.CodeTypeReference("CommandClass");
            method.Parameters.Add(new CodeParameterDeclarationExpression(NAME_ENUM, "name"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("CommandClass"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);
            foreach (ZwCmdClass node in keyList)
            {
                method.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("name.ToString()"), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(GetCommandClassName(node))), new CodeStatement[] { new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeTypeReferenceExpression("Instance." + GetCommandClassName(node))) }));
            }
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));
            return method;
        }

        /// <summary>
        /// Instance method on CommandClass. It scans Commands, checking the list for null before
        /// reading Count, and returns the first command whose Name equals name.ToString(), or null
        /// when none does.
        /// </summary>
        private static CodeTypeMember GenerateFindCommandByNameMethod()
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public;
            method.Name = "FindCommandByName";
            method.ReturnType = new System.CodeDom.CodeTypeReference("Command");
            method.Parameters.Add(new CodeParameterDeclarationExpression(COMMAND_NAME_ENUM, "name"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("Command"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);

            CodeVariableDeclarationStatement iterator = new CodeVariableDeclarationStatement(typeof(int), "i");
            method.Statements.Add(iterator);

            CodeStatement initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodePrimitiveExpression(0));
            CodeExpression testExpression = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("Commands"), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)), CodeBinaryOperatorType.BooleanAnd,
                new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan,
                new CodeTypeReferenceExpression("Commands.Count")));
            CodeStatement iterateExpression = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
                CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement whileLoop = new CodeIterationStatement(initIterator, testExpression, iterateExpression,
                new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("Commands[i].Name"), CodeBinaryOperatorType.IdentityEquality, new CodeVariableReferenceExpression("name.ToString()")),
                    new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeVariableReferenceExpression("Commands[i]")), new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result"))));
            method.Statements.Add(whileLoop);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));

            return method;
        }

        /// <summary>
        /// Same scan as FindCommandByName, but matches on the command's Key byte.
        /// </summary>
        private static CodeTypeMember GenerateFindCommandByKeyMethod()
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public;
            method.Name = "FindCommandByKey";
            method.ReturnType = new System.CodeDom.CodeTypeReference("Command");
            method.Parameters.Add(new CodeParameterDeclarationExpression("System.Byte", "key"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("Command"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);

            CodeVariableDeclarationStatement iterator = new CodeVariableDeclarationStatement(typeof(int), "i");
            method.Statements.Add(iterator);

            CodeStatement initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodePrimitiveExpression(0));
            CodeExpression testExpression = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("Commands"), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)), CodeBinaryOperatorType.BooleanAnd,
                new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan,
                new CodeTypeReferenceExpression("Commands.Count")));
            CodeStatement iterateExpression = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
                CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement whileLoop = new CodeIterationStatement(initIterator, testExpression, iterateExpression,
                new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("Commands[i].Key"), CodeBinaryOperatorType.IdentityEquality, new CodeVariableReferenceExpression("key")),
                    new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeVariableReferenceExpression("Commands[i]")), new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result"))));
            method.Statements.Add(whileLoop);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));

            return method;
        }

        /// <summary>
        /// Instance method on Command that returns the first parameter whose Name equals the given
        /// text, or null. The name is a plain string here, not an enum value.
        /// </summary>
        private static CodeTypeMember GenerateFindParameterByNameMethod()
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public;
            method.Name = "FindParameterByName";
            method.ReturnType = new System.CodeDom.CodeTypeReference("Command.ParameterBase");
            method.Parameters.Add(new CodeParameterDeclarationExpression("System.String", "name"));
            CodeVariableDeclarationStatement variable = new CodeVariableDeclarationStatement(new System.CodeDom.CodeTypeReference("Command.ParameterBase"), "result");
            variable.InitExpression = new CodePrimitiveExpression(null);
            method.Statements.Add(variable);

            CodeVariableDeclarationStatement iterator = new CodeVariableDeclarationStatement(typeof(int), "i");
            method.Statements.Add(iterator);

            CodeStatement initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodePrimitiveExpression(0));
            CodeExpression testExpression = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan,
                new CodeTypeReferenceExpression("Parameters.Count"));
            CodeStatement iterateExpression = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
                CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement whileLoop = new CodeIterationStatement(initIterator, testExpression, iterateExpression,
                new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("Parameters[i].Name"), CodeBinaryOperatorType.IdentityEquality, new CodeVariableReferenceExpression("name")),
                    new CodeAssignStatement(new CodeVariableReferenceExpression("result"), new CodeVariableReferenceExpression("Parameters[i]")), new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result"))));
            method.Statements.Add(whileLoop);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("result")));

            return method;
        }

        /// <summary>
        /// Builds the command list argument for one command class: null when the class has no
        /// commands, otherwise new List&lt;Command&gt;(new Command[] {...}) in XML order. Each
        /// command name is appended to the shared CommandTypes enum the first time it is seen.
        /// Every Command creation carries name, key, help, comment, its parameter list and its
        /// variant group list; each list is null when empty.
        /// </summary>
        private static CodeExpression ProcessCommands(ZwCmdClass cmdClass, Hashtable commandNames, CodeTypeDeclaration commandNameEnumDeclaration)
        {
            CodeExpression result = new CodePrimitiveExpression(null);

            if (cmdClass.Commands.Count > 0)
            {
                List<CodeExpression> commandExpressionList = new List<CodeExpression>();
                foreach (ZwCommand cmd in cmdClass.Commands)
                {
                    if (!commandNames.Contains(cmd.name))
                    {
                        CodeMemberField enumField = new CodeMemberField(new CodeTypeReference(typeof(byte)), cmd.name);
                        commandNameEnumDeclaration.Members.Add(enumField);
                        commandNames.Add(cmd.name, cmd.name);
                    }

                    commandExpressionList.Add(new CodeObjectCreateExpression("Command", new CodePrimitiveExpression(cmd.name),
                                        new CodePrimitiveExpression(HexStringToByte(cmd.key.Replace("0x", ""))), 
                                        new CodePrimitiveExpression(cmd.help), new CodePrimitiveExpression(cmd.comment), 
                                        ProcessParameters(cmd), ProcessVariantGroups(cmd)));
                }
                // Wrapping an array creation keeps the list a single expression inside the
                // CommandClass constructor call.
                result = new CodeObjectCreateExpression("List<Command>", new CodeArrayCreateExpression("Command", commandExpressionList.ToArray()));
            }
            return result;
        }

        /// <summary>
        /// Builds a command's variant group list, or null when it has none. Every numeric attribute
        /// is a hex string reduced to one byte by HexStringToByte, so for example sizemask "0x07"
        /// becomes 7. Each group's own parameters go through the same ProcessParameter path as
        /// command parameters.
        /// </summary>
        private static CodeExpression ProcessVariantGroups(ZwCommand cmd)
        {
            CodeExpression result = new CodePrimitiveExpression(null);

            if (cmd.VariantGroups.Count > 0)
            {
                List<CodeExpression> variantGroupExpressionList = new List<CodeExpression>();
                foreach (ZwVariantGroup node in cmd.VariantGroups)
                {
                    variantGroupExpressionList.Add(new CodeObjectCreateExpression("Command.VariantGroup", new CodePrimitiveExpression(node.name), 
                        new CodePrimitiveExpression(HexStringToByte(node.key.Replace("0x", ""))), 
                        new CodePrimitiveExpression(HexStringToByte(node.variantKey.Replace("0x", ""))), 
                        new CodePrimitiveExpression(HexStringToByte(node.paramOffs.Replace("0x", ""))), 
                        new CodePrimitiveExpression(HexStringToByte(node.sizemask.Replace("0x", ""))), 
                        new CodePrimitiveExpression(HexStringToByte(node.sizeoffs.Replace("0x", ""))), 
                        new CodePrimitiveExpression(HexStringToByte(node.typehashcode.Replace("0x", ""))), 
                        new CodePrimitiveExpression(node.comment), ProcessParameters(node)));
                }
                result = new CodeObjectCreateExpression("List<Command.VariantGroup>", new CodeArrayCreateExpression("Command.VariantGroup", variantGroupExpressionList.ToArray()));
            }
            return result;
        }

        /// <summary>
        /// Starts from null, and ProcessParameter appends one expression per parameter.
        /// ProcessParameter rewrites result after each append, so when the loop ends result lists
        /// every parameter in order. With no parameters the loop never runs and null is returned.
        /// </summary>
        private static CodeExpression ProcessParameters(ZwVariantGroup variantGroup)
        {
            CodeExpression result = new CodePrimitiveExpression(null);

            if (variantGroup.Params.Count > 0)
            {
                List<CodeExpression> commandExpressionList = new List<CodeExpression>();
                foreach (ZwParam prm in variantGroup.Params)
                {
                    ProcessParameter(ref result, ref commandExpressionList, prm);
                }
            }
            return result;
        }

        /// <summary>
        /// Command overload, with the same accumulation as the variant group overload.
        /// </summary>
        private static CodeExpression ProcessParameters(ZwCommand cmd)
        {
            CodeExpression result = new CodePrimitiveExpression(null);

            if (cmd.Params.Count > 0)
            {   
                List<CodeExpression> commandExpressionList = new List<CodeExpression>();
                foreach (ZwParam prm in cmd.Params)
                {
                    ProcessParameter(ref result, ref commandExpressionList, prm);
                }
            }
            return result;
        }

        /// <summary>
        /// Appends one constructor call for a single parameter, picking the Command.Parameter
        /// subclass from the type string. It then rebuilds result as new
        /// List&lt;Command.ParameterBase&gt;(new Command.ParameterBase[] {...}) over everything
        /// appended so far. Every branch passes key, name, type, typeHashcode and comment first;
        /// the remaining arguments are the subclass's extra constructor parameters. Type matching
        /// is exact and case-sensitive.
        /// </summary>
        private static void ProcessParameter(ref CodeExpression result, ref List<CodeExpression> commandExpressionList, ZwParam prm)
        {
            // Stays unchanged in the default branch, so an unknown type string produces a plain
            // ParameterBase with only the five common arguments.
            string constantParamName = "Command.ParameterBase";
            switch (prm.type)
            {
                case "BYTE":
                    {
                        constantParamName = "Command.ParameterByte";
                        CodeExpression valueAttribute = new CodePrimitiveExpression(null);
                        // The attribute object is built only when there is exactly one
                        // ValueAttribs entry; zero or several entries give null.
                        if (prm.ValueAttribs.Count == 1)
                        {
                            // bool.Parse ignores case, so "true", "True" and "TRUE" all parse; any
                            // other text throws FormatException.
                            valueAttribute = new CodeObjectCreateExpression("Command.ValueAttribute", 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.ValueAttribs[0].key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(bool.Parse(prm.ValueAttribs[0].hasdefines.ToString())),
                                                                    new CodePrimitiveExpression(bool.Parse(prm.ValueAttribs[0].showhex.ToString())));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName, 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    valueAttribute));
                        break;
                    }
                case "WORD":
                    {
                        constantParamName = "Command.ParameterWord";
                        CodeExpression word = new CodePrimitiveExpression(null);
                        // Same single-entry rule as BYTE: exactly one Words entry gives a Word
                        // object, anything else gives null.
                        if (prm.Words.Count == 1)
                        {
                            word = new CodeObjectCreateExpression("Command.Word", 
                                                            new CodePrimitiveExpression(HexStringToByte(prm.Words[0].key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(bool.Parse(prm.Words[0].hasdefines.ToString())),
                                                            new CodePrimitiveExpression(bool.Parse(prm.Words[0].showhex.ToString())));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName, 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    word));
                        break;
                    }
                case "DWORD":
                    {
                        constantParamName = "Command.ParameterDword";
                        CodeExpression dWord = new CodePrimitiveExpression(null);
                        // One DWords entry gives a Dword object; zero or several give null.
                        if (prm.DWords.Count == 1)
                        {
                            dWord = new CodeObjectCreateExpression("Command.Dword", 
                                                            new CodePrimitiveExpression(HexStringToByte(prm.DWords[0].key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(bool.Parse(prm.DWords[0].hasdefines.ToString())),
                                                            new CodePrimitiveExpression(bool.Parse(prm.DWords[0].showhex.ToString())));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName, 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    dWord));
                        break;
                    }
                case "BIT_24":
                    {
                        constantParamName = "Command.ParameterBit24";
                        CodeExpression bit24 = new CodePrimitiveExpression(null);
                        // One Bit_24s entry gives a Bit24 object; zero or several give null.
                        if (prm.Bit_24s.Count == 1)
                        {
                            bit24 = new CodeObjectCreateExpression("Command.Bit24", 
                                                            new CodePrimitiveExpression(HexStringToByte(prm.Bit_24s[0].key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(bool.Parse(prm.Bit_24s[0].hasdefines.ToString())),
                                                            new CodePrimitiveExpression(bool.Parse(prm.Bit_24s[0].showhex.ToString())));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName, 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    bit24));
                        break;
                    }
                case "ARRAY":
                    {
                        constantParamName = "Command.ParameterArray";
                        CodeExpression array = new CodePrimitiveExpression(null);
                        if (prm.ArrayAttribs.Count == 1)
                        {
                            // is_ascii is parsed to a bool, while len is passed as raw text to the
                            // string Length property.
                            array = new CodeObjectCreateExpression("Command.Array",
                                                            new CodePrimitiveExpression(HexStringToByte(prm.ArrayAttribs[0].key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(bool.Parse(prm.ArrayAttribs[0].is_ascii.ToString())),
                                                            new CodePrimitiveExpression(prm.ArrayAttribs[0].len));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    array));
                        break;
                    }
                case "BITMASK":
                    {
                        constantParamName = "Command.ParameterBitmask";
                        CodeExpression bitmask = new CodePrimitiveExpression(null);
                        if (prm.BitMasks.Count == 1)
                        {
                            // Only the key is parsed. paramoffs, lenmask and lenoffs go in as
                            // strings, matching the string properties of Command.Bitmask.
                            bitmask = new CodeObjectCreateExpression("Command.Bitmask",
                                                            new CodePrimitiveExpression(HexStringToByte(prm.BitMasks[0].key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(prm.BitMasks[0].paramoffs), 
                                                            new CodePrimitiveExpression(prm.BitMasks[0].lenmask),
                                                            new CodePrimitiveExpression(prm.BitMasks[0].lenoffs));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    bitmask));
                        break;
                    }
                case "STRUCT_BYTE":
                    {
                        constantParamName = "Command.ParameterStructByte";
                        CodeExpression bitFields = new CodePrimitiveExpression(null);
                        CodeExpression bitFlags = new CodePrimitiveExpression(null);
                        CodeExpression fieldEnums = new CodePrimitiveExpression(null);
                        // Each of the three lists is emitted only when the XML has entries of that
                        // kind; otherwise its argument stays null.
                        if (prm.BitFields.Count > 0)
                        {
                            List<CodeExpression> fieldExpressionList = new List<CodeExpression>();

                            foreach (ZwBitField field in prm.BitFields)
                            {
                                // shifter is parsed as decimal with int.Parse, while key and
                                // fieldmask are hex. For example, fieldmask "0x38" gives 56 and
                                // shifter "3" gives 3; non-numeric shifter text throws
                                // FormatException.
                                fieldExpressionList.Add(new CodeObjectCreateExpression("Command.BitField",
                                                            new CodePrimitiveExpression(HexStringToByte(field.key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(field.fieldname), 
                                                            new CodePrimitiveExpression(HexStringToByte(field.fieldmask.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(int.Parse(field.shifter))));
                            }
                            // Built as new List<T>(new T[] {...}) like the other lists, so it fits
                            // inline as a constructor argument.
                            bitFields = new CodeObjectCreateExpression("List<Command.BitField>", new CodeArrayCreateExpression("Command.BitField", fieldExpressionList.ToArray()));
                        }
                        if (prm.BitFlags.Count > 0)
                        {
                            List<CodeExpression> flagExpressionList = new List<CodeExpression>();

                            foreach (ZwBitFlag flag in prm.BitFlags)
                            {
                                flagExpressionList.Add(new CodeObjectCreateExpression("Command.BitFlag", 
                                                            new CodePrimitiveExpression(HexStringToByte(flag.key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(flag.flagname), 
                                                            new CodePrimitiveExpression(HexStringToByte(flag.flagmask.Replace("0x", "")))));
                            }
                            bitFlags = new CodeObjectCreateExpression("List<Command.BitFlag>", new CodeArrayCreateExpression("Command.BitFlag", flagExpressionList.ToArray()));
                        }
                        if (prm.FieldEnums.Count > 0)
                        {
                            List<CodeExpression> fieldEnumExpressionList = new List<CodeExpression>();

                            foreach (ZwFieldEnum fields in prm.FieldEnums)
                            {
                                // Starts as null and becomes a List<string> only when the entry
                                // has child values.
                                CodeExpression valueList = new CodePrimitiveExpression(null);
                                List<CodeExpression> valuesExpressionList = new List<CodeExpression>();
                                // Each FieldEnum element has child FieldEnum elements, and their
                                // value texts become the Values list.
                                foreach (ZwFieldEnum field in fields.FieldEnums)
                                {
                                    // The raw value text is kept without parsing.
                                    valuesExpressionList.Add(new CodePrimitiveExpression(field.value));
                                }
                                if (valuesExpressionList.Count > 0)
                                {
                                    valueList = new CodeObjectCreateExpression("List<string>",
                                                                new CodeArrayCreateExpression("System.String", valuesExpressionList.ToArray()));
                                }
                                fieldEnumExpressionList.Add(new CodeObjectCreateExpression("Command.FieldEnum",
                                                            new CodePrimitiveExpression(HexStringToByte(fields.key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(fields.fieldname),
                                                            new CodePrimitiveExpression(HexStringToByte(fields.fieldmask.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(int.Parse(fields.shifter)),
                                                            valueList));
                            }
                            fieldEnums = new CodeObjectCreateExpression("List<Command.FieldEnum>", new CodeArrayCreateExpression("Command.FieldEnum", fieldEnumExpressionList.ToArray()));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    bitFields, bitFlags, fieldEnums));

                        break;
                    }
                case "ENUM":
                    {
                        constantParamName = "Command.ParameterEnum";
                        CodeExpression enumList = new CodePrimitiveExpression(null);
                        // Enum values come from prm.Enums; an empty collection leaves enumList
                        // null rather than an empty list.
                        List<CodeExpression> enumExpressionList = new List<CodeExpression>();
                        foreach (ZwEnum enumNode in prm.Enums)
                        {
                            enumExpressionList.Add(new CodeObjectCreateExpression("Command.EnumValue",
                                                            new CodePrimitiveExpression(HexStringToByte(enumNode.key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(enumNode.name)));
                        }
                        if (enumExpressionList.Count > 0)
                        {
                            enumList = new CodeObjectCreateExpression("List<Command.EnumValue>", new CodeArrayCreateExpression("Command.EnumValue", enumExpressionList.ToArray()));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    enumList));
                        break;
                    }
                case "ENUM_ARRAY":
                    {
                        constantParamName = "Command.ParameterEnumArray";
                        CodeExpression enumList = new CodePrimitiveExpression(null);
                        // Identical to the ENUM branch except for the parameter class name.
                        List<CodeExpression> enumExpressionList = new List<CodeExpression>();
                        foreach (ZwEnum enumNode in prm.Enums)
                        {
                            enumExpressionList.Add(new CodeObjectCreateExpression("Command.EnumValue",
                                                            new CodePrimitiveExpression(HexStringToByte(enumNode.key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(enumNode.name)));
                        }
                        if (enumExpressionList.Count > 0)
                        {
                            enumList = new CodeObjectCreateExpression("List<Command.EnumValue>", new CodeArrayCreateExpression("Command.EnumValue", enumExpressionList.ToArray()));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                     new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    enumList));
                        break;
                    }
                case "MULTI_ARRAY":
                    {
                        constantParamName = "Command.ParameterMultiArray";
                        CodeExpression paramDescLoc = new CodePrimitiveExpression(null);
                        CodeExpression bitFlags = new CodePrimitiveExpression(null);
                        // Declared outside the child loop so that flags from all MultiArrays
                        // children gather into one list. Example: a child with two flags and
                        // another with one give a single list of three BitFlag objects.
                        List<CodeExpression> flagExpressionList = new List<CodeExpression>();
                        if (prm.MultiArrays.Count > 0)
                        {
                            foreach (ZwMultiArray multiArrayChild in prm.MultiArrays)
                            {
                                // A child contributes a descriptor only when it has exactly one
                                // ParamDescLoc. If several children do, the last one's descriptor
                                // is the one passed.
                                if (multiArrayChild.ParamDescLocs.Count == 1)
                                {
                                    paramDescLoc = new CodeObjectCreateExpression("Command.ParamDescLoc",
                                                                new CodePrimitiveExpression(HexStringToByte(multiArrayChild.ParamDescLocs[0].key.Replace("0x", ""))),
                                                                new CodePrimitiveExpression(int.Parse(multiArrayChild.ParamDescLocs[0].param)), 
                                                                new CodePrimitiveExpression(multiArrayChild.ParamDescLocs[0].paramdesc),
                                                                new CodePrimitiveExpression(int.Parse(multiArrayChild.ParamDescLocs[0].paramstart)));
                                }
                                if (multiArrayChild.BitFlags.Count > 0)
                                {
                                    foreach (ZwBitFlag flag in multiArrayChild.BitFlags)
                                    {
                                        flagExpressionList.Add(new CodeObjectCreateExpression("Command.BitFlag",
                                                                        new CodePrimitiveExpression(HexStringToByte(flag.key.Replace("0x", ""))),
                                                                        new CodePrimitiveExpression(flag.flagname), 
                                                                        new CodePrimitiveExpression(HexStringToByte(flag.flagmask.Replace("0x", "")))));
                                    }
                                    // Rebuilt after each child that has flags, so the final
                                    // expression holds every flag gathered so far.
                                    bitFlags = new CodeObjectCreateExpression("List<Command.BitFlag>", new CodeArrayCreateExpression("Command.BitFlag", flagExpressionList.ToArray()));
                                }
                            }
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                   new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment),
                                                                    paramDescLoc, bitFlags));
                        break;
                    }
                case "CONST":
                    {
                        constantParamName = "Command.ParameterConst";
                        // Each CONST entry's key and flagmask are hex bytes, and flagname is
                        // passed as text; with no entries the argument stays null.
                        CodeExpression constList = new CodePrimitiveExpression(null);
                        List<CodeExpression> constExpressionList = new List<CodeExpression>();
                        foreach (ZwConst cons in prm.Consts)
                        {
                            constExpressionList.Add(new CodeObjectCreateExpression("Command.ConstantValue",
                                                            new CodePrimitiveExpression(HexStringToByte(cons.key.Replace("0x", ""))),
                                                            new CodePrimitiveExpression(cons.flagname), 
                                                            new CodePrimitiveExpression(HexStringToByte(cons.flagmask.Replace("0x", "")))));
                        }
                        if (constExpressionList.Count > 0)
                        {
                            constList = new CodeObjectCreateExpression("List<Command.ConstantValue>", new CodeArrayCreateExpression("Command.ConstantValue", constExpressionList.ToArray()));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), constList));
                        break;
                    }
                case "VARIANT":
                    {
                        constantParamName = "Command.ParameterVariant";
                        CodeExpression variatValue = new CodePrimitiveExpression(null);
                        if (prm.Variants.Count == 1)
                        {
                            // paramoffs and sizeoffs are decimal integers, while sizemask is hex
                            // reduced to a byte. For example, paramoffs "2", sizemask "0x07" and
                            // sizeoffs "0" give 2, 7 and 0.
                            variatValue = new CodeObjectCreateExpression("Command.VariantValue",
                                                            new CodePrimitiveExpression(int.Parse(prm.Variants[0].paramoffs)),
                                                            new CodePrimitiveExpression(bool.Parse(prm.Variants[0].showhex.ToString())),
                                                            new CodePrimitiveExpression(bool.Parse(prm.Variants[0].signed.ToString())),
                                                            new CodePrimitiveExpression(HexStringToByte(prm.Variants[0].sizemask.Replace("0x", ""))), 
                                                            new CodePrimitiveExpression(int.Parse(prm.Variants[0].sizeoffs)));
                        }
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    variatValue));
                        break;
                    }
                case "MARKER":
                    {
                        constantParamName = "Command.ParameterMarker";
                        // A marker always passes null for its MarkerConstant argument.
                        CodeExpression markerConst = new CodePrimitiveExpression(null);
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type), 
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment), 
                                                                    markerConst));
                        break;
                    }
                default:
                    {
                        commandExpressionList.Add(new CodeObjectCreateExpression(constantParamName,
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.key.Replace("0x", ""))),
                                                                    new CodePrimitiveExpression(prm.name), 
                                                                    new CodePrimitiveExpression(prm.type),
                                                                    new CodePrimitiveExpression(HexStringToByte(prm.typehashcode.Replace("0x", ""))), 
                                                                    new CodePrimitiveExpression(prm.comment)));
                        break;
                    }
            }
            // Rebuilt on every call from the whole accumulated list; the caller keeps only the
            // value left after its last call.
            result = new CodeObjectCreateExpression("List<Command.ParameterBase>", new CodeArrayCreateExpression("Command.ParameterBase", commandExpressionList.ToArray()));
        }

        /// <summary>
        /// Builds the Types enum for CommandClasses from versioned names. A Hashtable of the names
        /// already written drops repeats, so each member keeps the first entry's key as its value.
        /// </summary>
        private static CodeTypeMember GenerateCommandClassNamesEnum(string enumName, KeyList<ZwCmdClass> keyList)
        {
            CodeTypeDeclaration codeTypeDeclaration = new CodeTypeDeclaration(enumName);
            codeTypeDeclaration.IsEnum = true;
            codeTypeDeclaration.BaseTypes.Add("System.Byte");

            Hashtable enumValueNames = new Hashtable();
            string enumValueName;
            foreach (ZwCmdClass node in keyList)
            {
                enumValueName = GetCommandClassName(node);
                if (!enumValueNames.Contains(enumValueName))
                {
                    CodeMemberField enumField = new CodeMemberField(new CodeTypeReference(typeof(byte)), enumValueName);
                    enumField.InitExpression = new CodePrimitiveExpression(HexStringToByte(node.key.Replace("0x", "")));
                    codeTypeDeclaration.Members.Add(enumField);
                    enumValueNames.Add(enumValueName, enumValueName);
                }
            }
            return codeTypeDeclaration;
        }

        /// <summary>
        /// Appends _V and the version when the version parses as an integer above 1. Example: name
        /// CC_FOO with version "3" gives CC_FOO_V3, while version "1", empty text or non-numeric
        /// text leaves CC_FOO. The enum member, the property, FindByName and the frame lookups all
        /// use this name, so each of them must go through this method.
        /// </summary>
        private static string GetCommandClassName(ZwCmdClass cmdClass)
        {
            string commandClassName = cmdClass.name;
            int version = 0;
            if (int.TryParse(cmdClass.version, out version) && version > 1)
            {
                commandClassName = commandClassName + "_V" + version;
            }
            return commandClassName;
        }
        
        #endregion
       
        #region Frame Generator Code amd Helpers
        /// <summary>
        /// Adds the two generic FillCmd helpers first, then one frame method for each distinct
        /// command.
        /// </summary>
        private static CodeTypeDeclaration GenerateFrameGeneratorClass(CodeTypeDeclaration codeTypeDeclaration, KeyList<ZwCmdClass> keyList)
        {
            GenerateMethods(codeTypeDeclaration);
            GenerateMethods(codeTypeDeclaration, keyList);
           
            return codeTypeDeclaration;
        }


        /// <summary>
        /// Emits two static FillCmd overloads. FillCmd(params byte[] values) copies values into a
        /// new array of the same length. FillCmd(byte[] array, params byte[] values) writes values
        /// first and array after them. Example: FillCmd(new byte[] {5, 6}, 1, 2) allocates 4 bytes,
        /// the first loop writes 1 and 2, and the second writes 5 and 6, giving {1, 2, 5, 6}.
        /// </summary>
        private static void GenerateMethods(CodeTypeDeclaration commandClassFrameGenerator)
        {
            CodeMemberMethod fillCmdMethod = new CodeMemberMethod();
            fillCmdMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            fillCmdMethod.Name = "FillCmd";
            fillCmdMethod.ReturnType = new CodeTypeReference(typeof(byte[]));
            fillCmdMethod.Parameters.Add(new CodeParameterDeclarationExpression("params byte[]", "values"));
            CodeVariableDeclarationStatement iterator = new CodeVariableDeclarationStatement(typeof(int), "i");
            CodeVariableDeclarationStatement commandVariable = new CodeVariableDeclarationStatement(typeof(byte[]), "command");
            iterator.InitExpression = new CodePrimitiveExpression(0);
            // The array size is the raw text values.Length, so the copy is exactly as long as the
            // argument list.
            commandVariable.InitExpression = new CodeArrayCreateExpression(typeof(byte[]), new CodeTypeReferenceExpression("values.Length"));
            fillCmdMethod.Statements.Add(iterator);
            fillCmdMethod.Statements.Add(commandVariable);
            

            CodeStatement initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodePrimitiveExpression(0));
            CodeExpression testExpressionOne = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan,
                                                                                    new CodeTypeReferenceExpression("values.Length"));
            CodeStatement iterateExpressionOne = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
                                                                            CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement whileLoopOne = new CodeIterationStatement(initIterator, testExpressionOne, iterateExpressionOne,
                    new CodeAssignStatement(new CodeVariableReferenceExpression("command[i]"), new CodeVariableReferenceExpression("values[i]")));

            fillCmdMethod.Statements.Add(whileLoopOne);
            fillCmdMethod.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("command")));
            commandClassFrameGenerator.Members.Add(fillCmdMethod);

            CodeMemberMethod fillCmdArrayMethod = new CodeMemberMethod();
            fillCmdArrayMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            fillCmdArrayMethod.Name = "FillCmd";
            fillCmdArrayMethod.ReturnType = new CodeTypeReference(typeof(byte[]));
            fillCmdArrayMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(byte[]), "array"));
            fillCmdArrayMethod.Parameters.Add(new CodeParameterDeclarationExpression("params byte[]", "values"));
            iterator = new CodeVariableDeclarationStatement(typeof(int), "i");
            CodeVariableDeclarationStatement iteratorOfArray = new CodeVariableDeclarationStatement(typeof(int), "j");
            commandVariable = new CodeVariableDeclarationStatement(typeof(byte[]), "command");
            fillCmdArrayMethod.Statements.Add(iterator);
            fillCmdArrayMethod.Statements.Add(iteratorOfArray);
            fillCmdArrayMethod.Statements.Add(commandVariable);

            // When array is null the result has room only for the values; otherwise it is sized
            // for both parts.
            fillCmdArrayMethod.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("array"),
                                                            CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)), 
                                                   new CodeStatement[] {new CodeAssignStatement(new CodeVariableReferenceExpression("command"), new CodeVariableReferenceExpression("new byte[values.Length + array.Length]"))},
                                                   new CodeStatement[] {new CodeAssignStatement(new CodeVariableReferenceExpression("command"), new CodeVariableReferenceExpression("new byte[values.Length]"))}));

            initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodePrimitiveExpression(0));
            CodeExpression testExpression = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan,
                new CodeTypeReferenceExpression("values.Length"));
            CodeStatement iterateExpression = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"),
                CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement whileLoop = new CodeIterationStatement(initIterator, testExpression, iterateExpression,
                    new CodeAssignStatement(new CodeVariableReferenceExpression("command[i]"), new CodeVariableReferenceExpression("values[i]")));

            fillCmdArrayMethod.Statements.Add(whileLoop);

            initIterator = new CodeAssignStatement(new CodeVariableReferenceExpression("j"), new CodePrimitiveExpression(0));
            testExpression = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("j"), CodeBinaryOperatorType.LessThan,
                new CodeTypeReferenceExpression("array.Length"));
            iterateExpression = new CodeAssignStatement(new CodeVariableReferenceExpression("j"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("j"),
                CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            // i is not reset: after the first loop it equals values.Length, so command[i++]
            // continues writing right after the values.
            CodeIterationStatement whileLoopTwo = new CodeIterationStatement(initIterator, testExpression, iterateExpression,
                    new CodeAssignStatement(new CodeVariableReferenceExpression("command[i++]"), new CodeVariableReferenceExpression("array[j]")));

            fillCmdArrayMethod.Statements.Add(whileLoopTwo);
            fillCmdArrayMethod.Statements.Add(new CodeMethodReturnStatement(new CodeArgumentReferenceExpression("command")));
            commandClassFrameGenerator.Members.Add(fillCmdArrayMethod);

        }

        /// <summary>
        /// Emits one static method for each distinct command help text, limited to command classes
        /// whose key byte is at least 20. The method takes byte or byte[] arguments derived from
        /// the command's parameters and collects them in a List&lt;byte&gt;. It looks up the class
        /// and the command in the CommandClasses catalogue and returns FillCmd(parameters,
        /// classKey, commandKey): class key, command key, then the parameter bytes.
        /// </summary>
        private static void GenerateMethods(CodeTypeDeclaration commandClassFrameGenerator, KeyList<ZwCmdClass> keyList)
        {
            // Holds the method names already generated. A later command whose help text collapses
            // to an existing name is skipped, for example the same help text in another version of
            // a class.
            Hashtable commandNames = new Hashtable();
            foreach (ZwCmdClass cmdClass in keyList)
            {
                // The comparison is in decimal: key "0x14" parses to 20 and is included, while
                // "0x13" parses to 19 and is skipped.
                if (HexStringToByte(cmdClass.key.Replace("0x", "")) >= 20)
                {
                    string commandClassName = GetCommandClassName(cmdClass);
                    foreach (ZwCommand cmd in cmdClass.Commands)
                    {
                        // The method name is Zw_, then the help text with spaces removed, then
                        // Frame, so help "Foo Set" gives Zw_FooSetFrame. Only spaces are stripped;
                        // every other character passes into the name unchanged.
                        if (!commandNames.ContainsKey("Zw_" + cmd.help.Replace(" ", "") + "Frame"))
                        {

                            // Public and static, so callers invoke FrameGenerator.Zw_...Frame
                            // without an instance.
                            CodeMemberMethod methodName = new CodeMemberMethod();
                            methodName.Attributes = MemberAttributes.Public | MemberAttributes.Static;
                            methodName.Name = "Zw_" + cmd.help.Replace(" ", "") + "Frame";
                            methodName.ReturnType = new CodeTypeReference(typeof(byte[]));
                            // Argument order for FillCmd: the collected parameter bytes bind to
                            // the array parameter and the two keys to the params values.
                            // FillCmd(byte[], params byte[]) therefore places the keys before the
                            // parameters.
                            List<CodeExpression> allParamRefs = new List<CodeExpression>();
                            allParamRefs.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("parameters"), "ToArray"));
                            // The keys are read from the looked-up catalogue objects when the
                            // emitted method runs; they are not constants written here.
                            allParamRefs.Add(new CodeCastExpression(typeof(byte), new CodeTypeReferenceExpression("cmdClass.Key")));
                            allParamRefs.Add(new CodeCastExpression(typeof(byte), new CodeTypeReferenceExpression("cmd.Key")));
                            // The list is declared first so that every later Add and AddRange has
                            // a target.
                            CodeVariableDeclarationStatement parameters = new CodeVariableDeclarationStatement(typeof(List<byte>), "parameters");
                            parameters.InitExpression = new CodeObjectCreateExpression(typeof(List<byte>));
                            methodName.Statements.Add(parameters);
                            // Arguments are declared in XML parameter order, and the frame bytes
                            // follow the same order.
                            foreach (ZwParam prm in cmd.Params)
                            {
                                methodName.Parameters.AddRange(GenerateParameter(prm));
                            }
                            foreach (CodeParameterDeclarationExpression param in methodName.Parameters)
                            {
                                CodeExpressionStatement paramCommand1 = new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("parameters"), "Add", new CodeVariableReferenceExpression(param.Name)));
                                CodeExpressionStatement paramCommand2 = new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("parameters"), "AddRange", new CodeVariableReferenceExpression(param.Name)));
                                // Scalar byte arguments always pass the GetType test and are
                                // added. Array arguments are added only when not null, so an
                                // omitted array contributes no bytes.
                                if (param.Type.ArrayRank == 0)
                                {
                                    // Emits a test that Level.GetType() equals typeof(byte),
                                    // followed by parameters.Add(Level), where Level stands for
                                    // each byte argument.
                                    methodName.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeMethodInvokeExpression(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(param.Name), "GetType"), "Equals", new CodeTypeOfExpression(typeof(byte))), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(true)), new CodeStatement[] { paramCommand1 }));
                                }
                                else
                                {
                                    // Wraps the byte[] type test in a null test, then emits
                                    // parameters.AddRange for the argument.
                                    methodName.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(param.Name), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)),
                                            new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeMethodInvokeExpression(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(param.Name), "GetType"), "Equals", new CodeTypeOfExpression(typeof(byte[]))), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(true)), new CodeStatement[] { paramCommand2 })));
                                }
                            }
                            // These locals are declared after the collection statements and are
                            // read only by the final FillCmd call.
                            CodeVariableDeclarationStatement cmdClassVariable = new CodeVariableDeclarationStatement(new CodeTypeReference("CommandClasses.CommandClass"), "cmdClass");
                            CodeVariableDeclarationStatement cmdVariable = new CodeVariableDeclarationStatement(new CodeTypeReference("CommandClasses.Command"), "cmd");
                            // The lookups are emitted as text. They need CommandClasses.Types to
                            // contain the versioned class name and CommandTypes to contain the
                            // command name, which holds when GenerateCommandClassesClass ran on
                            // the same list.
                            CodeAssignStatement cmdClassAssign = new CodeAssignStatement(new CodeVariableReferenceExpression("cmdClass"), new CodeVariableReferenceExpression("CommandClasses.FindByName(CommandClasses.Types." + commandClassName + ")"));
                            CodeAssignStatement cmdAssign = new CodeAssignStatement(new CodeVariableReferenceExpression("cmd"), new CodeVariableReferenceExpression("cmdClass.FindCommandByName(CommandClasses.CommandTypes." + cmd.name + ")"));
                            methodName.Statements.Add(cmdClassVariable);
                            methodName.Statements.Add(cmdVariable);
                            methodName.Statements.Add(cmdClassAssign);
                            methodName.Statements.Add(cmdAssign);
                            // Worked example: class CC_FOO at version 2 with key 0x30, and command
                            // FOO_SET with BYTE Level and WORD Duration, yield Zw_FooSetFrame(byte
                            // Level, byte Duration1, byte Duration2). It returns {0x30, the
                            // FOO_SET key, Level, Duration1, Duration2}.
                            CodeMethodReturnStatement fillCmd = new CodeMethodReturnStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(null,"FillCmd"), allParamRefs.ToArray()));
                            methodName.Statements.Add(fillCmd);
                            commandClassFrameGenerator.Members.Add(methodName);
                            // Registered after the method is added, so later commands with the
                            // same help text are skipped.
                            commandNames.Add("Zw_" + cmd.help.Replace(" ", "") + "Frame", "Zw_" + cmd.help.Replace(" ", "") + "Frame");
                        }
                    }
                       
                }
            }
        }

        /// <summary>
        /// Maps one parameter to frame-method arguments by its type. Single-byte kinds give one
        /// byte argument; WORD gives two, BIT_24 three and DWORD four, numbered from 1.
        /// Variable-length kinds give one byte[] argument. Any other type string adds nothing, so
        /// that parameter never reaches the frame. Example: DWORD "Time Out" gives TimeOut1 through
        /// TimeOut4.
        /// </summary>
        private static CodeParameterDeclarationExpressionCollection GenerateParameter(ZwParam param)
        {
            CodeParameterDeclarationExpressionCollection codeParameterDeclarationExpressionCollection = new CodeParameterDeclarationExpressionCollection();
            switch (param.type)
            {
                case "BYTE":
                case "STRUCT_BYTE":
                case "ENUM_ARRAY":
                case "ENUM":
                case "CONST":
                case "MARKER":
                case "MULTI_ARRAY":
                    {
                        // MakeLegalMixCaseIdentifier turns the XML name into a C# parameter name;
                        // "Sensor Type" becomes "SensorType".
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name)));
                        break;
                    }
                case "WORD":
                    {
                        // The numbered suffixes give each byte of the word its own argument, in
                        // frame order 1 then 2.
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "1"));
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "2"));
                        break;
                    }
                case "DWORD":
                    {
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "1"));
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "2"));
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "3"));
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "4"));
                        break;
                    }
                case "BIT_24":
                    {
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "1"));
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "2"));
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte), MakeLegalMixCaseIdentifier(param.name) + "3"));
                        break;
                    }
                case "BITMASK":
                case "VARIANT":
                case "VARIANT_GROUP":
                case "ARRAY":
                    {
                        // Variable-length kinds take a byte[] that is appended whole; null adds no
                        // bytes.
                        codeParameterDeclarationExpressionCollection.Add(new CodeParameterDeclarationExpression(typeof(byte[]), MakeLegalMixCaseIdentifier(param.name)));
                        break;
                    }
            }
		return codeParameterDeclarationExpressionCollection;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Upper-cases the first character when isCamel is true, so "basicDevices" becomes
        /// "BasicDevices". The other overload falls back to NONAME instead of returning empty, so
        /// Substring(0, 1) is always in range here.
        /// </summary>
        protected static string MakeLegalMixCaseIdentifier(string inStr, bool isCamel)
        {
            string result = MakeLegalMixCaseIdentifier(inStr);

            if (isCamel)
                result = result.Substring(0, 1).ToUpper() + result.Substring(1);

            return result;
        }

        /// <summary>
        /// Splits the input on spaces and punctuation, drops empty pieces and joins the rest,
        /// upper-casing the first letter of every piece after the first; the first piece keeps its
        /// case. Example: "sensor type_value" gives "sensorTypeValue", and "Level (2)" gives
        /// "Level2". When nothing is left, the result is NONAME.
        /// </summary>
        protected static string MakeLegalMixCaseIdentifier(string inStr)
        {
            string outStr = "";
            // The separator set includes space, underscore and most ASCII punctuation; any of them
            // ends a piece.
            string[] stringPart = inStr.Split(" +_!\"#¤%&/()=?`@_$_{[]}|,.;:-*'^¨~<>".ToCharArray());

            foreach (string part in stringPart)
            {
                if (part.Length > 0)
                {
                    if (outStr.Length == 0)
                    {
                        outStr += part.Substring(0, 1);
                    }
                    else
                    {
                        outStr += part.Substring(0, 1).ToUpper();
                    }
                }

                // The rest of each piece is appended unchanged, so interior capitals survive:
                // "myValue" stays "myValue".
                if (part.Length > 1)
                {
                    outStr += part.Substring(1);
                }

            }
            // Reached with empty input, or with input made only of separators.
            if (outStr.Length == 0)
            {
                outStr = "NONAME";
            }

            return outStr;

        }

        /// <summary>
        /// Class names go through the camel overload so that their first letter is upper case.
        /// </summary>
        private static CodeTypeDeclaration GenerateClass(string className)
        {
            CodeTypeDeclaration codeTypeDeclaration = new CodeTypeDeclaration(MakeLegalMixCaseIdentifier(className, true));
            codeTypeDeclaration.IsClass = true;
            return codeTypeDeclaration;
        }

        /// <summary>
        /// Emits a singleton: a private constructor, a private static field instance created by its
        /// initializer, and a public static Instance property returning that field. Example output:
        /// private static BasicDevices instance = new BasicDevices(), read through
        /// BasicDevices.Instance. Catalogue properties added later are instance members reached
        /// through Instance.
        /// </summary>
        private static CodeTypeDeclaration GenerateSingletoneClass(string className)
        {
            className = MakeLegalMixCaseIdentifier(className, true);
            CodeTypeDeclaration codeTypeDeclaration = new CodeTypeDeclaration(className);
            codeTypeDeclaration.IsClass = true;
            CodeMemberField classInstance = new CodeMemberField(className, "instance");
            classInstance.Attributes = MemberAttributes.Private | MemberAttributes.Static;
            classInstance.InitExpression = new CodeObjectCreateExpression(className);
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Private;
            CodeMemberProperty instance = new CodeMemberProperty();
            instance.Name = "Instance";
            instance.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            instance.Type = new CodeTypeReference(className);
            instance.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(null, "instance")));
            codeTypeDeclaration.Members.Add(constructor);
            codeTypeDeclaration.Members.Add(classInstance);
            codeTypeDeclaration.Members.Add(instance);
            return codeTypeDeclaration;
        }
        /// <summary>
        /// Adds a private field m&lt;name&gt; and a public get-only property that returns it. With
        /// an init expression the field is set at its declaration, as for catalogue entries. With
        /// null the field is left for the constructor from GenerateBaseClassDefaultConstructor,
        /// which takes its parameters in property order.
        /// </summary>
        private static void GenerateReadOnlyProperty(CodeTypeDeclaration obj, string propertyType, string propertyName, CodeExpression initExpression)
        {
            // Emitted constructors assign to this name as text, so it must stay "m" plus the
            // property name.
            CodeMemberField field = new CodeMemberField(new CodeTypeReference(propertyType), "m" + propertyName);
            field.Attributes = MemberAttributes.Private;
            if (initExpression != null)
            {
                field.InitExpression = initExpression;
            }
            obj.Members.Add(field);

            CodeMemberProperty property = new CodeMemberProperty();
            property.Name = propertyName;
            property.Attributes = MemberAttributes.Public;
            property.Type = new CodeTypeReference(propertyType);
            property.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(null, field.Name)));
            obj.Members.Add(property);
        }
        /// <summary>
        /// Emits a public constructor with one parameter per property already in the class, in
        /// member order. Each parameter is named with a lowercased first letter and assigned to the
        /// matching m-field. Example: properties Name and Key give a constructor (string name, byte
        /// key) that sets mName = name and mKey = key. Properties added after this call are left
        /// out, and PrepareBaseConstructor reuses the returned constructor.
        /// </summary>
        private static CodeConstructor GenerateBaseClassDefaultConstructor(CodeTypeDeclaration baseClass)
        {
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            foreach (CodeTypeMember node in baseClass.Members)
            {
                // Only properties count; fields, methods, nested types and other constructors are
                // skipped.
                if ((node as CodeMemberProperty) != null)
                {
                    CodeMemberProperty prop = (node as CodeMemberProperty);
                    // The parameter type is the property's type reference, so List<...> and nested
                    // type names carry over as written.
                    constructor.Parameters.Add(new CodeParameterDeclarationExpression(prop.Type, FirstCharToLower(prop.Name)));
                    CodeAssignStatement fieldSet = new CodeAssignStatement(new CodeVariableReferenceExpression("m" + prop.Name), new CodeVariableReferenceExpression(FirstCharToLower(prop.Name)));
                    constructor.Statements.Add(fieldSet);
                }
            }
            baseClass.Members.Add(constructor);
            return constructor;
        }

        /// <summary>
        /// Needs a non-empty string; an empty value makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string FirstCharToLower(string value)
        {
            return value.Substring(0, 1).ToLower() + value.Substring(1);
        }

        /// <summary>
        /// Same non-empty requirement as FirstCharToLower; it upper-cases the first character and
        /// keeps the rest.
        /// </summary>
        private static string FirstCharToUpper(string value)
        {
            return value.Substring(0, 1).ToUpper() + value.Substring(1);
        }

        /// <summary>
        /// Returns null for null or empty text without parsing; otherwise it deserializes the text,
        /// builds the graph and renders C#.
        /// </summary>
        public static string GenerateCode(string inputFileContent)
        {
            string outputContent = null;
            if (!String.IsNullOrEmpty(inputFileContent))
            {
                CodeCompileUnit unit = BuildXMLGraph(inputFileContent);
                outputContent = GenerateCodeInternal(unit);
            }
            return outputContent;
        }

        /// <summary>
        /// Model overload: returns null when cmdClasses is null, otherwise builds and renders the
        /// graph.
        /// </summary>
        public static string GenerateCode(XmlCommandClasses cmdClasses)
        {
            string outputContent = null;
            if (cmdClasses != null)
            {
                CodeCompileUnit unit = BuildXMLGraph(cmdClasses);
                outputContent = GenerateCodeInternal(unit);
            }
            return outputContent;
        }

        private static string GenerateCodeInternal(CodeCompileUnit unit)
        {
            // Output goes into a StringWriter wrapped by an IndentedTextWriter that indents four
            // spaces per level.
            IndentedTextWriter writer = new IndentedTextWriter(new StringWriter(), "    ");
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            // Null options mean the provider's default bracing and blank-line layout.
            provider.GenerateCodeFromCompileUnit(unit, writer, null);
            // The text is read from the inner StringWriter. Closing the IndentedTextWriter
            // afterwards also closes that StringWriter.
            string outputContent = writer.InnerWriter.ToString();
            writer.Flush();
            writer.Close();
            return outputContent;
        }

        /// <summary>
        /// Parses pairs of hex digits into bytes: "0A1B" gives {10, 27}. An odd length makes the
        /// last Substring throw ArgumentOutOfRangeException, and non-hex characters throw
        /// FormatException.
        /// </summary>
        private static byte[] HexStringToByteArray(string hex)
        {
            List<byte> array = new List<byte>();
            for (int i = 0; i < hex.Length; i += 2)
            {
                array.Add((byte)int.Parse(hex.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
            }
            return array.ToArray();
        }
        /// <summary>
        /// Returns 0 for null or empty input; otherwise it parses only the first two characters as
        /// hex. Examples: "25" gives 37, and "1234" gives 18 because the rest is ignored. Callers
        /// strip "0x" first, and a single remaining digit such as "5" makes Substring throw. Two
        /// hex digits never exceed 255, so the cast to byte loses nothing.
        /// </summary>
        private static byte HexStringToByte(string hex)
        {
            if (String.IsNullOrEmpty(hex))
            {
                return 0;
            }
            return (byte)int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
        }
        #endregion
    }
}
