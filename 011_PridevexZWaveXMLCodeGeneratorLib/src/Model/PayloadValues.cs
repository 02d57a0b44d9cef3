/*
 * Splits a command payload byte array into one ParameterValue per parameter, guided by the
 * command's parameter definitions and variant groups. The constructor lists the plain parameters
 * first and then the variant groups. ParsePayload walks that list in order and gives each entry a
 * start offset equal to the sum of the lengths before it. Fixed-size types get a constant length,
 * and some lengths are read from a bit field in the payload. Open-ended ones run to the next
 * marker byte, or to the bytes left before a fixed-size tail computed once up front. Variant
 * groups are parsed recursively against their own copied bytes, and offsets and lengths are bytes,
 * so sums wrap modulo 256.
 */
using System;
using Pridevex.ZWave.XMLCodeGeneratorLibrary;
using Pridevex.ZWave.XMLCodeGeneratorLibrary.Helpers;
using System.Collections.Generic;


namespace Pridevex.ZWave.XMLCodeGeneratorLibrary.Model
{
    public class PayloadValues
    {
        /// <summary>
        /// Top-level parse result built in the constructor and exposed through ParametersValues;
        /// nested group results hang off each entry's InnerParameterValues.
        /// </summary>
        private List<ParameterValue> mParametersValues;
        private byte mCommandKey;
        private string mCommandCaption;
        private string mCommandName;
        private byte mCmdClassKey;
        private string mCmdClassCaption;
        private string mCmdClassName;

        /// <summary>
        /// Every ZwParam of cmd is added before any ZwVariantGroup, whatever their order in the
        /// definition, so start offsets are assigned in that order too.
        /// </summary>
        public PayloadValues(ZwCmdClass cmdClass, ZwCommand cmd, byte[] payload)
        {
            KeyList<IKeyElement> innerParameters = new KeyList<IKeyElement>();

            foreach (ZwParam zwParam in cmd.Params)
            {
                innerParameters.Add(zwParam);
            }
            foreach (ZwVariantGroup vgroup in cmd.VariantGroups)
            {
                innerParameters.Add(vgroup);
            }

            mParametersValues = ParsePayload(innerParameters, payload);
        }

        #region Experimental code

        /// <summary>
        /// Sums the sizes of the trailing run of parameters whose size is known without scanning
        /// for markers, walking backwards from the last element. For example, BYTE, open ARRAY,
        /// WORD, BYTE gives 1 + 2 = 3, because the open ARRAY reports 0 and ends the walk. The sum
        /// is a byte and wraps past 255.
        /// </summary>
        private byte CalculateLastFixedLengthParametersSize(KeyList<IKeyElement> list, byte[] payload)
        {
            byte tailWithMarkerParametersSize = 0;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // The constructor appends variant groups last, so any list that holds a group
                // stops here at once and the tail size is 0.
                if (list[i] is ZwVariantGroup) { break; }
                ZwParam pdefinition = (ZwParam)list[i];
                byte parameterBytes = GetParameterLengthInternal(pdefinition, payload);
                // A zero length means the size depends on where a marker falls, so nothing before
                // it can count as fixed tail.
                if (parameterBytes == 0) { break; }
                tailWithMarkerParametersSize += parameterBytes;
            }
            return tailWithMarkerParametersSize;
        }
        /// <summary>
        /// Gives the same sizes as GetParameterLength for fixed and bit-field types, but returns 0
        /// where GetParameterLength would scan for a marker. It also returns 0 for types it does
        /// not list, such as ENUM_ARRAY.
        /// </summary>
        private byte GetParameterLengthInternal(ZwParam param, byte[] payload)
        {
            byte length = 0;
            switch ((ParamTypes)Converter.GetByte(param.typehashcode))
            {
                case ParamTypes.BYTE:
                    length = 1;
                    break;
                case ParamTypes.WORD:
                    length = 2;
                    break;
                case ParamTypes.DWORD:
                    length = 4;
                    break;
                case ParamTypes.BIT_24:
                    length = 3;
                    break;
                case ParamTypes.ARRAY:
                    byte arrayLength = Converter.GetByte(param.ArrayAttribs[0].len);
                    // A declared length of 0xff marks an open-ended array, which leaves the length
                    // at 0.
                    if (arrayLength != 0xff) { length = arrayLength; }
                    break;
                case ParamTypes.BITMASK:
                    // The length lives in a bit field of another payload byte, chosen by
                    // paramoffs. For example, a byte of 0x35 with lenmask 0x38 and lenoffs 3 gives
                    // (0x30) >> 3 = 6.
                    if (Converter.GetByte(param.BitMasks[0].paramoffs) != 0xff)
                    {
                        byte mask = payload[Converter.GetByte(param.BitMasks[0].paramoffs)];
                        byte lenmask = Converter.GetByte(param.BitMasks[0].lenmask);
                        byte lenoffs = Converter.GetByte(param.BitMasks[0].lenoffs);
                        length = (byte)((mask & lenmask) >> lenoffs);
                    }
                    break;
                case ParamTypes.STRUCT_BYTE:
                    length = 1;
                    break;
                case ParamTypes.ENUM:
                    length = 1;
                    break;
                
                case ParamTypes.MULTI_ARRAY:
                    length = 1;
                    break;
                case ParamTypes.CONST:
                    length = 1;
                    break;
                case ParamTypes.VARIANT:
                    if (Converter.GetByte(param.Variants[0].paramoffs) != 0xff)
                    {
                        byte mask = payload[Converter.GetByte(param.Variants[0].paramoffs)];
                        byte lenmask = Converter.GetByte(param.Variants[0].sizemask);
                        byte lenoffs = Converter.GetByte(param.Variants[0].sizeoffs);
                        length = (byte)((mask & lenmask) >> lenoffs);
                    }
                    break;
                case ParamTypes.MARKER:
                    length = 1;
                    break;
            }
            return length;
        }
        #endregion

        /// <summary>
        /// Fills each entry's start, order, type, length and bytes, and recurses into variant
        /// groups using the group's copied bytes as the new payload. Offsets inside a group
        /// therefore restart at 0.
        /// </summary>
        private List<ParameterValue> ParsePayload(KeyList<IKeyElement> parameters, byte[] payload)
        {
            // Computed once per list, before any offsets exist, because every open-ended length on
            // this level subtracts it.
            byte tailWithFixedLengthParametersSize = CalculateLastFixedLengthParametersSize(parameters, payload);
            List<ParameterValue> itemList = new List<ParameterValue>();
            
            byte lastStartIndex = 0;
            byte orderNo = 0;
            foreach (IKeyElement element in parameters)
            {
                ParameterValue pValue = new ParameterValue();
                pValue.ParameterDefinition = element;
                pValue.Payload = payload;
                // StartIndex is the running total of earlier lengths. OrderNo lets
                // FindIndexOfNextMarker resume the definition list at this element.
                pValue.StartIndex = lastStartIndex;
                pValue.OrderNo = orderNo;
                orderNo++;
                if (element is ZwParam)
                {
                    ZwParam param = (ZwParam)element;
                    pValue.Text = param.name;
                    // Length must be set before GetParameterValue, which copies ByteLength bytes
                    // starting at StartIndex.
                    GetParameterType(ref pValue, param, payload);
                    GetParameterLength(ref pValue, param, payload, tailWithFixedLengthParametersSize, parameters);
                    GetParameterValue(ref pValue, payload);
                }
                else if (element is ZwVariantGroup) 
                {
                    ZwVariantGroup vgroup = (ZwVariantGroup)element;
                    GetVariantGroupType(ref pValue, vgroup, payload);
                    GetVariantGroupLength(ref pValue, vgroup, payload, tailWithFixedLengthParametersSize, parameters);
                    GetParameterValue(ref pValue, payload);
                    // Only the group's own parameters are parsed at the inner level, so inner
                    // markers and tail sizes refer to the group's bytes alone.
                    KeyList<IKeyElement> innerParameters = new KeyList<IKeyElement>();

                    foreach (ZwParam zwParam in vgroup.Params)
                    {
                        innerParameters.Add(zwParam);
                    }

                    // If the group's length is 0, Value is not set here, and the inner parse
                    // receives an empty payload when Value is unset.
                    pValue.InnerParameterValues = ParsePayload(innerParameters, pValue.Value ?? new byte[0]);
                }
                itemList.Add(pValue);
                // The byte sum wraps, so a payload past 255 bytes yields start offsets taken
                // modulo 256.
                lastStartIndex += pValue.ByteLength;
            }
            return itemList;
        }

        private void GetVariantGroupType(ref ParameterValue pValue, ZwVariantGroup vgroup, byte[] payload)
        {
            pValue.ParameterType = ParamTypes.VARIANT_GROUP;
        }
        private void GetVariantGroupLength(ref ParameterValue pValue, ZwVariantGroup vgroup, byte[] payload, byte tailWithFixedLengthParametersSize, KeyList<IKeyElement> parameters)
        {
            pValue.ByteLength = CalculateVariantLength(pValue, payload, tailWithFixedLengthParametersSize, parameters);
        }
        /// <summary>
        /// Copies ByteLength bytes from StartIndex into a new Value array. For example, with a
        /// 5-byte payload, StartIndex 4 and ByteLength 2, index 5 throws, HasValidValue becomes
        /// false and Value holds payload[4] followed by 0.
        /// </summary>
        private void GetParameterValue(ref ParameterValue pValue, byte[] payload)
        {
            // A zero length leaves Value unassigned, which ParsePayload covers with an empty array
            // for groups.
            if (pValue.ByteLength == 0)
            {
                pValue.HasValidValue = false;
                return;
            }
            pValue.Value = new byte[pValue.ByteLength];
            try
            {
                for (int i = 0; i < pValue.ByteLength; i++)
                {
                    pValue.Value[i] = payload[i + pValue.StartIndex];
                }
                pValue.HasValidValue = true;
            }
            catch (Exception)
            {
                pValue.HasValidValue = false;
            }
        }

        private void GetParameterType(ref ParameterValue pValue, ZwParam param, byte[] payload)
        {
            pValue.ParameterType = (ParamTypes)Converter.GetByte(param.typehashcode);
        }
        /// <summary>
        /// Fixed types get constant sizes, and bit-field types read their size from the payload.
        /// Open-ended types (ARRAY with len 0xff, BITMASK or VARIANT with paramoffs 0xff, and
        /// ENUM_ARRAY) take their size from CalculateVariantLength.
        /// </summary>
        private void GetParameterLength(ref ParameterValue pValue, ZwParam param, byte[] payload, byte tailWithFixedLengthParametersSize, KeyList<IKeyElement> parameters)
        {
            switch ((ParamTypes)Converter.GetByte(param.typehashcode))
            {
                case ParamTypes.BYTE:
                    pValue.ByteLength = 1;
                    break;
                case ParamTypes.WORD:
                    pValue.ByteLength = 2;
                    break;
                case ParamTypes.DWORD:
                    pValue.ByteLength = 4;
                    break;
                case ParamTypes.BIT_24:
                    pValue.ByteLength = 3;
                    break;
                case ParamTypes.ARRAY:
                    byte arrayLength = Converter.GetByte(param.ArrayAttribs[0].len);
                    if (arrayLength == 0xff)
                    {
                        pValue.ByteLength = CalculateVariantLength(pValue, payload, tailWithFixedLengthParametersSize, parameters);
                        break;
                    }
                    pValue.ByteLength = arrayLength;
                    break;
                case ParamTypes.BITMASK:
                    if (Converter.GetByte(param.BitMasks[0].paramoffs) == 0xff)
                    {
                        pValue.ByteLength = CalculateVariantLength(pValue, payload, tailWithFixedLengthParametersSize, parameters);
                    }
                    else
                    {
                        // paramoffs indexes the payload being parsed at this level, which is the
                        // group's bytes when inside a variant group.
                        byte mask = payload[Converter.GetByte(param.BitMasks[0].paramoffs)];
                        byte lenmask = Converter.GetByte(param.BitMasks[0].lenmask);
                        byte lenoffs = Converter.GetByte(param.BitMasks[0].lenoffs);
                        pValue.ByteLength = (byte)((mask & lenmask) >> lenoffs);
                    }
                    break;
                case ParamTypes.STRUCT_BYTE:
                    pValue.ByteLength = 1;
                    break;
                case ParamTypes.ENUM:
                    pValue.ByteLength = 1;
                    break;
                case ParamTypes.ENUM_ARRAY:
                    pValue.ByteLength = CalculateVariantLength(pValue, payload, tailWithFixedLengthParametersSize, parameters);
                    break;
                case ParamTypes.MULTI_ARRAY:
                    pValue.ByteLength = 1;
                    break;
                case ParamTypes.CONST:
                    pValue.ByteLength = 1;
                    break;
                case ParamTypes.VARIANT:
                    if (Converter.GetByte(param.Variants[0].paramoffs) == 0xff)
                    {
                        pValue.ByteLength = CalculateVariantLength(pValue, payload, tailWithFixedLengthParametersSize, parameters);
                    }
                    else
                    {
                        byte mask = payload[Converter.GetByte(param.Variants[0].paramoffs)];
                        byte lenmask = Converter.GetByte(param.Variants[0].sizemask);
                        byte lenoffs = Converter.GetByte(param.Variants[0].sizeoffs);
                        pValue.ByteLength = (byte)((mask & lenmask) >> lenoffs);
                    }
                    break;
                case ParamTypes.MARKER:
                    pValue.ByteLength = 1;
                    break;
                // VARIANT_GROUP and unlisted types leave ByteLength as it was.
                case ParamTypes.VARIANT_GROUP:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs to the next marker if one is found. For example, a marker at index 6 from
        /// StartIndex 2 gives 4. Otherwise it takes what remains before the fixed tail: a 10-byte
        /// payload, a tail of 3 and StartIndex 2 give 5.
        /// </summary>
        private byte CalculateVariantLength(ParameterValue pValue, byte[] payload, byte tailWithFixedLengthParametersSize, KeyList<IKeyElement> parameters)
        {
            byte length = 0;
            byte nextMarker = FindIndexOfNextMarker(pValue, payload, parameters);
            if (nextMarker > 0)
            {
                length = (byte)(nextMarker - pValue.StartIndex);
            }
            else
            {
                // If the tail and start exceed the payload length, the cast wraps to a large byte
                // value, and the later copy then fails and marks the value invalid.
                length = (byte)(payload.Length - tailWithFixedLengthParametersSize - pValue.StartIndex);
            }
            return length;
        }
        /// <summary>
        /// Scans the definition list from this element onward. For each MARKER definition, it
        /// searches the payload from StartIndex for the first byte equal to that marker's flagmask,
        /// and the first definition with a hit decides the result.
        /// </summary>
        private byte FindIndexOfNextMarker(ParameterValue pValue, byte[] payload, KeyList<IKeyElement> parameters)
        {
            byte index = 0;
            for (int i = pValue.OrderNo; i < parameters.Count; i++)
            {
                if (parameters[i] is ZwParam)
                {
                    ZwParam param = (ZwParam)parameters[i];
                    if ((ParamTypes)Converter.GetByte(param.typehashcode) == ParamTypes.MARKER)
                    {
                        byte nextMarkerFlag = Converter.GetByte(param.Consts[0].flagmask);
                        // A marker byte sitting exactly at StartIndex yields index StartIndex and
                        // thus a length of 0 for the open-ended element.
                        for (byte j = pValue.StartIndex; j < payload.Length; j++)
                        {
                            if (payload[j] == nextMarkerFlag)
                            {
                                index = j;
                                break;
                            }
                        }
                    }
                }
                // Zero doubles as the not-found result, so a marker matched at payload index 0 is
                // treated as absent and the search goes on.
                if (index != 0) {break;}
            }
            return index;
        }

        /// <summary>
        /// Top-level entries in definition-list order: plain parameters first, then variant groups.
        /// </summary>
        public List<ParameterValue> ParametersValues
        {
            get
            {
                return mParametersValues;
            }
        }

        #region XmlManagerProperties
        /// <summary>
        /// These command and command class properties are not filled by the constructor; they keep
        /// default values until a caller assigns them.
        /// </summary>
        public byte CommandKey 
        { 
            get 
            { 
                return mCommandKey; 
            } 
            set 
            { 
                mCommandKey = value; 
            } 
        }
        public string CommandCaption
        {
            get { return mCommandCaption; }
            set { mCommandCaption = value; }
        }
        public string CommandName
        {
            get { return mCommandName; }
            set { mCommandName = value; }
        }

        public byte CmdClassKey
        {
            get { return mCmdClassKey; }
            set { mCmdClassKey = value; }
        }
        public string CmdClassCaption
        {
            get { return mCmdClassCaption; }
            set { mCmdClassCaption = value; }
        }

        public string CmdClassName
        {
            get { return mCmdClassName; }
            set { mCmdClassName = value; }
        }
        #endregion
    }
}
