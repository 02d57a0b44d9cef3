// Stand-in for the Pridevex.ZWave.Application library (not in the repo) that the InstallerTool (014)
// was linked against: the command class definitions, read from the program's definitions file with
// the project's own XML model (011), which also splits received payloads into their parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers;
using Pridevex.ZWave.XMLCodeGeneratorLibrary.Model;

namespace Pridevex.ZWave.Application
{
    /// <summary>A defined item: its key, its name and its text (the help of the definitions).</summary>
    public class DefinitionItem
    {
        internal DefinitionItem(string key, string name, string help)
        {
            KeyId = Converter.GetByte(key);
            Name = name;
            Text = help;
        }

        public byte KeyId { get; private set; }
        public string Name { get; private set; }
        public string Text { get; private set; }
    }

    public class CommandClass : DefinitionItem
    {
        internal CommandClass(ZwCmdClass definition) : base(definition.key, definition.name, definition.help)
        {
            Definition = definition;
        }

        internal ZwCmdClass Definition { get; private set; }
    }

    public class Command : DefinitionItem
    {
        internal Command(ZwCommand definition) : base(definition.key, definition.name, definition.help)
        {
        }
    }

    public class GenericDevice : DefinitionItem
    {
        internal GenericDevice(ZwDevClass definition) : base(definition.key, definition.name, definition.help)
        {
        }
    }

    /// <summary>A parameter's definition: its name as text, and the variant group it is in.</summary>
    public class ParamDefinition
    {
        internal ParamDefinition(string text, string groupName)
        {
            Text = text;
            GroupName = groupName;
        }

        public string Text { get; private set; }
        public string GroupName { get; private set; }
    }

    /// <summary>One parameter of a received command: its bytes and their texts.</summary>
    public class ParamValue
    {
        private readonly List<byte> mByteValueList = new List<byte>();
        private readonly List<string> mTextValueList = new List<string>();

        internal ParamValue(ParameterValue value, string groupName)
        {
            ParamDefinition = new ParamDefinition(value.Text, groupName);
            if (value.HasValidValue && value.Value != null)
                mByteValueList.AddRange(value.Value);
            List<string> lines = value.ToStringArray();
            // A value the model renders on one line reads "name: text"; the texts of a list follow
            // their hex summary line one per line.
            if (lines.Count == 1)
            {
                string prefix = value.Text + ": ";
                mTextValueList.Add(lines[0].StartsWith(prefix) ? lines[0].Substring(prefix.Length) : lines[0]);
            }
            else
            {
                mTextValueList.AddRange(lines.GetRange(1, lines.Count - 1));
            }
        }

        public ParamDefinition ParamDefinition { get; private set; }
        public List<byte> ByteValueList { get { return mByteValueList; } }
        public List<string> TextValueList { get { return mTextValueList; } }
    }

    public class CommandValue
    {
        private readonly List<ParamValue> mParamValues = new List<ParamValue>();

        internal CommandValue(Command definition)
        {
            CommandDefinition = definition;
        }

        public Command CommandDefinition { get; private set; }
        public List<ParamValue> ParamValues { get { return mParamValues; } }
    }

    public class CommandClassValue
    {
        internal CommandClassValue(CommandClass definition, CommandValue value)
        {
            CommandClassDefinition = definition;
            CommandValue = value;
        }

        public CommandClass CommandClassDefinition { get; private set; }
        public CommandValue CommandValue { get; private set; }
    }

    /// <summary>The command class and device definitions of the definitions file.</summary>
    public class XmlDataManager
    {
        private readonly XmlCommandClasses mDefinitions;

        public XmlDataManager(string definitionsFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(XmlCommandClasses));
            using (XmlReader reader = XmlReader.Create(definitionsFile))
            {
                mDefinitions = (XmlCommandClasses)serializer.Deserialize(reader);
            }
        }

        /// <summary>The class of that name and version, or null.</summary>
        public CommandClass FindCommandClass(string name, byte version)
        {
            foreach (ZwCmdClass cmdClass in mDefinitions.CmdClasses)
            {
                if (cmdClass.name == name && Converter.GetByte(cmdClass.version) == version)
                    return new CommandClass(cmdClass);
            }
            return null;
        }

        /// <summary>The newest version of the class with that key, or null.</summary>
        public CommandClass FindCommandClass(byte key)
        {
            ZwCmdClass found = null;
            foreach (ZwCmdClass cmdClass in mDefinitions.CmdClasses.FindAllByKey(key))
            {
                if (found == null || Converter.GetByte(cmdClass.version) > Converter.GetByte(found.version))
                    found = cmdClass;
            }
            return found == null ? null : new CommandClass(found);
        }

        public Command FindCommand(string className, byte version, string commandName)
        {
            CommandClass cmdClass = FindCommandClass(className, version);
            if (cmdClass == null)
                return null;
            foreach (ZwCommand command in cmdClass.Definition.Commands)
            {
                if (command.name == commandName)
                    return new Command(command);
            }
            return null;
        }

        public GenericDevice FindGenericDevice(byte key)
        {
            ZwDevClass device = mDefinitions.DevClasses.FindByKey(key);
            return device == null ? null : new GenericDevice(device);
        }

        /// <summary>Class key, command key and parameters of the named command (newest version).</summary>
        public byte[] FillCommand(string className, string commandName, byte[] parameters)
        {
            CommandClass found = null;
            foreach (ZwCmdClass cmdClass in mDefinitions.CmdClasses)
            {
                if (cmdClass.name == className && (found == null || Converter.GetByte(cmdClass.version) > Converter.GetByte(found.Definition.version)))
                    found = new CommandClass(cmdClass);
            }
            if (found == null)
                throw new ArgumentException("Unknown command class " + className);
            foreach (ZwCommand command in found.Definition.Commands)
            {
                if (command.name == commandName)
                {
                    byte[] frame = new byte[parameters.Length + 2];
                    frame[0] = found.KeyId;
                    frame[1] = Converter.GetByte(command.key);
                    parameters.CopyTo(frame, 2);
                    return frame;
                }
            }
            throw new ArgumentException("Unknown command " + commandName);
        }

        /// <summary>
        /// Splits an application command (class key, command key, parameters) into its class,
        /// command and parameter values; values stays null for a command not defined.
        /// </summary>
        public void ParseApplicationObject(byte[] data, ref CommandClassValue[] values)
        {
            values = null;
            if (data == null || data.Length < 2)
                return;
            CommandClass cmdClass = FindCommandClass(data[0]);
            if (cmdClass == null)
                return;
            ZwCommand command = cmdClass.Definition.Commands.FindByKey(data[1]);
            if (command == null)
                return;
            byte[] payload = new byte[data.Length - 2];
            Array.Copy(data, 2, payload, 0, payload.Length);
            CommandValue commandValue = new CommandValue(new Command(command));
            PayloadValues payloadValues = new PayloadValues(cmdClass.Definition, command, payload);
            AddParamValues(commandValue.ParamValues, payloadValues.ParametersValues, null);
            values = new CommandClassValue[] { new CommandClassValue(cmdClass, commandValue) };
        }

        private static void AddParamValues(List<ParamValue> target, List<ParameterValue> values, string groupName)
        {
            foreach (ParameterValue value in values)
            {
                if (value.ParameterType == ParamTypes.VARIANT_GROUP)
                    AddParamValues(target, value.InnerParameterValues, ((ZwVariantGroup)value.ParameterDefinition).name);
                else
                    target.Add(new ParamValue(value, groupName));
            }
        }
    }
}
