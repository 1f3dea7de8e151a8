/*
 * Loads an MDF4 recording through the USI file API into an ELNELIORecorderResult. Callers set
 * FileName and Type first, and Type accepts only the MDF4 type in any casing. Load first builds a
 * unit table from the file's hd_md_comment XML. It then walks each channel group as one task: the
 * group's first channel is the task's time base, and every later channel becomes a typed variable
 * with its samples. Any failure inside the read is rethrown as a ModelLoadingFailed error. Version
 * stays empty until a read finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Variables;
using ASAM.XIL.Implementation.XILSupportLibrary;
using MappingObjectProvider = ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Units;
using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Common.DocumentHandling;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Units;
using NationalInstruments.CBSCommon.UsiDotNetApi;
using NI.USI;
using NationalInstruments.VeriStand;
using NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring
{
    /// <summary>
    /// Holds per-instance settings, so one reader serves one file and type at a time.
    /// </summary>
    internal class ELNELIORecorderResultReader :
        IRecorderResultReader, IFrameworkDocumentManager
    {
        private string _fileName;
        private string _fileType;
        /// <summary>
        /// Set only by a Load that finishes reading; empty before that.
        /// </summary>
        private string _fileVersion;

        /// <summary>
        /// Created once and shared by all instances, because it is used only to deserialize the
        /// hd_md_comment XML.
        /// </summary>
        private static XmlSerializer _serializer = new XmlSerializer(typeof(HDcomment));

        public ELNELIORecorderResultReader()
        {
            _fileName = string.Empty;
            _fileType = string.Empty;
            _fileVersion = string.Empty;
        }

        #region members of IFrameworkDocumentManager

        public string FileName
        {
            get => _fileName ?? string.Empty;
            set
            {
                // Null or empty names are rejected with ModelFileNotFound; whether the file exists
                // is checked only in Load.
                if (string.IsNullOrEmpty(value))
                {
                    throw AsamExceptionFactory.CreateError(ASAM.XIL.Interfaces.Framework.Error.FrameworkErrorCodes.ModelFileNotFound);
                }

                _fileName = value;
            }
        }

        public string Type
        {
            get => _fileType;
            set
            {
                // The comparison ignores case, and the value is stored upper-cased, so Load's
                // exact comparison at 141 sees the upper-cased form.
                if (!string.Equals(value, MeasuringCommon.Mdf4FileType, StringComparison.InvariantCultureIgnoreCase))
                {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                        string.Format(Properties.Resources.UnsupportedType, MeasuringCommon.Mdf4FileType));
                }

                _fileType = value.ToUpper();
            }
        }

        public string Version => _fileVersion;

        #endregion

        #region members of IRecorderResultReader
        public IRecorderResult Load()
        {
            // Both checks run before the USI file is opened, and they are outside the try, so they
            // surface with their own message and not the wrapped one.
            if (!File.Exists(FileName))
            {
                throw AsamExceptionFactory.CreateError(ASAM.XIL.Interfaces.Framework.Error.FrameworkErrorCodes.ModelLoadingFailed,
                    FileName, ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources.FileDoesNotExist);
            }

            // A reader whose Type was never set still holds the empty string from the constructor,
            // so Load fails here.
            if (!_fileType.Equals(MeasuringCommon.Mdf4FileType))
            {
                throw AsamExceptionFactory.CreateError(ASAM.XIL.Interfaces.Framework.Error.FrameworkErrorCodes.ModelLoadingFailed,
                    _fileType, ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources.UnsupportedFileFormat);
            }

            var result = new ELNELIORecorderResult();
            try
            {
                // The using block disposes the USI file even when a channel conversion throws.
                using (var usiFile = new UsiFile(_fileName, _fileType))
                {
                    // Units are read before any channel because each variable channel looks up its
                    // unit by its unit string.
                    IDictionary<string, IUnit> units = ReadUnitsFromXml(usiFile);
                    UsiChannelGroup[] groups = usiFile.GetChannelGroups();
                    result.AcquisitionStartTime = usiFile.FileTimestamp - 2082844800;
                    List<IFloatQuantity> timeValues = null;
                    // Each channel group becomes one task, and the group's si_tx_path must equal
                    // the si_tx_path of every non-time channel in that group.
                    foreach (var group in groups)
                    {
                        bool isFirstChannel = true;
                        string taskName = group.Name;
                        string groupSiTxPathProperty = group.GetPropertyValue("si_tx_path");
                        foreach (var channel in group.GetChannels())
                        {
                            // The time base is picked by position, not by name. For example, a
                            // group with channels [t, a, b] adds a task timed by t with variables
                            // a and b, and a group with no channels adds no task.
                            if (isFirstChannel)
                            {
                                timeValues = GetTimeChannelData(channel);
                                result.AddTask(taskName, groupSiTxPathProperty, timeValues);
                                isFirstChannel = false;
                            }
                            else
                            {
                                string acquisitionConfigurationName = channel.GetPropertyValue("description");
                                // Unit strings not found in the table fall back to the neutral
                                // unit. An empty unit string resolves through the entry that
                                // ReadUnitsFromXml adds.
                                if (!units.TryGetValue(channel.UnitString, out IUnit unit))
                                {
                                    unit = MappingObjectProvider.SmartAccess.NeutralUnit;
                                }

                                SetVariableDataFromChannel(result, taskName, acquisitionConfigurationName, channel, unit,
                                    groupSiTxPathProperty);
                            }
                        }
                    }
                }

                // Set only after every group has been read without error.
                _fileVersion = MeasuringCommon.MdfVersion40;
            }
            catch (Exception ex)
            {
                // Only the message of the inner exception is passed on, wrapped as
                // ModelLoadingFailed with the file name.
                throw AsamExceptionFactory.CreateError(ASAM.XIL.Interfaces.Framework.Error.FrameworkErrorCodes.ModelLoadingFailed,
                    FileName, ex.Message);
            }

            return result;
        }

        private List<IFloatQuantity> GetTimeChannelData(UsiChannel timeChannel)
        {
            List<IFloatQuantity> timeValues = null;
            tUsiType dataType = timeChannel.UsiDataType;
            // The time channel must hold 32- or 64-bit floats; any other type throws
            // UnexpectedSignalData, which Load wraps. Its values are read as doubles with the
            // neutral unit.
            if (dataType == tUsiType.eFloat64 || dataType == tUsiType.eFloat32)
            {
                timeValues = timeChannel.GetDataAsDouble(0, timeChannel.DataCount).Select(data => (IFloatQuantity)new FloatQuantity(data,
                    MappingObjectProvider.SmartAccess.NeutralUnit)).ToList();
            }
            else
            {
                throw new VeriStandException(ErrorCode.UnableToReadFile, ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources.UnexpectedSignalData);
            }

            return timeValues;
        }

        #endregion

        /// <summary>
        /// SetVariableDataFromChannel
        /// </summary>
        private void SetVariableDataFromChannel(ELNELIORecorderResult elnelioRecorderResult, string taskName, string acquisitionConfigurationName, UsiChannel channel, IUnit unit,
            string groupPortName)
        {
            string channelPortReferenceProperty = channel.GetPropertyValue("si_tx_path");
            // The comparison is exact and ordinal, so a channel whose si_tx_path differs from its
            // group's fails the whole load with MismatchPortId.
            if (!channelPortReferenceProperty.Equals(groupPortName))
            {
                throw new VeriStandException(ErrorCode.UnableToReadFile, ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources.MismatchPortId);
            }

            tUsiType dataType = channel.UsiDataType;

            switch (dataType)
            {
                // Signed 8-, 16- and 32-bit integers are read as long values and carry the
                // channel's unit. Every type not listed in this switch reaches the default branch
                // and throws.
                case tUsiType.eInt8:
                case tUsiType.eInt16:
                case tUsiType.eInt32:
                    List<IIntQuantity> intQuantity = channel.GetData<long>(0, channel.DataCount).Select(data => (IIntQuantity)
                                   new IntQuantity(data, unit)).ToList();
                    elnelioRecorderResult.AddVariable(taskName, acquisitionConfigurationName, new ELNELIOIntVariable(channel.Name, channelPortReferenceProperty, unit));
                    // Sample data is registered under the channel name right after the variable is
                    // added to the task.
                    elnelioRecorderResult.AddVariableData(channel.Name, intQuantity);
                    break;
                case tUsiType.eFloat32:
                case tUsiType.eFloat64:
                    List<IFloatQuantity> floatQuantity = channel.GetDataAsDouble(0, channel.DataCount).Select(data => (IFloatQuantity)
                                new FloatQuantity(data, unit)).ToList();
                    elnelioRecorderResult.AddVariable(taskName, acquisitionConfigurationName, new ELNELIOFloatVariable(channel.Name, channelPortReferenceProperty, unit));
                    elnelioRecorderResult.AddVariableData(channel.Name, floatQuantity);
                    break;
                // String channels carry no unit, so the unit argument is not used on this path.
                case tUsiType.eZeroTerminatedString:
                    List<IStringQuantity> stringQuantity = channel.GetData<string>(0, channel.DataCount).Select(data => (IStringQuantity)
                                 new StringQuantity(data)).ToList();
                    elnelioRecorderResult.AddVariable(taskName, acquisitionConfigurationName, new ELNELIOStringVariable(channel.Name, channelPortReferenceProperty));
                    elnelioRecorderResult.AddVariableData(channel.Name, stringQuantity);
                    break;
                default:
                    throw new VeriStandException(ErrorCode.UnableToReadFile,
                        ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources.UnexpectedSignalData);
            }
        }

        /// <summary>
        /// Builds a map from unit ID to IUnit out of the UNITSPEC in the file's hd_md_comment XML.
        /// A missing or empty comment returns an empty map, so every channel then falls back to the
        /// neutral unit in Load.
        /// </summary>
        private IDictionary<string, IUnit> ReadUnitsFromXml(UsiFile usiFile)
        {
            var unitsDictionary = new Dictionary<string, IUnit>();

            if (!usiFile.TryGetPropertyValue("hd_md_comment", out string xmlAsString) ||
                string.IsNullOrEmpty(xmlAsString))
            {
                return unitsDictionary;
            }

            // The XML is validated against the schema files before it is deserialized.
            MeasuringCommon.ValidateWithSchemaFiles(xmlAsString);

            HDcomment hdComment;
            using (var reader = new StringReader(xmlAsString))
            {
                hdComment = _serializer.Deserialize(reader) as HDcomment;
            }

            var unitSpec = hdComment.UNITSPEC;
            if (unitSpec == null)
            {
                return unitsDictionary;
            }

            // Shared out target for TryGetAngleExpValue. Inside each initializer AngleExpSpecified
            // is assigned before AngleExp, so AngleExp reads the value just parsed for that same
            // dimension.
            int angleExp = 0;
            // ToList runs the projection at once. Description joins all DESC values with single
            // spaces, and IsAbsolute is parsed from those same DESC entries.
            var mappingUnits = unitSpec.UNITS.Select(u => new MappingUnitListUnit
            {
                DisplayName = u.DISPLAYNAME,
                Factor = u.FACTORSITOUNIT,
                FactorSpecified = u.FACTORSITOUNITSpecified,
                Offset = u.OFFSETSITOUNIT,
                OffsetSpecified = u.OFFSETSITOUNITSpecified,
                Id = u.ID,
                IsAbsolute = GetIsAbsoluteValue(u.DESC),
                PhysicalDimensionId = u.PHYSICALDIMENSIONREF.IDREF,
                Description = u.DESC == null ? string.Empty : string.Join(" ", u.DESC.Select(desc => desc.Value))
            }).ToList();
            // ToDictionary throws ArgumentException on a duplicate dimension ID; this is outside
            // the try below, so Load wraps it.
            var physicalDimensions = unitSpec.PHYSICALDIMENSIONS.ToDictionary(dim => dim.ID,
                dim => new MappingUnitListPhysicalDimension
                {
                    CurrentExp = (int)dim.CURRENTEXP,
                    CurrentExpSpecified = dim.CURRENTEXPSpecified,
                    LengthExp = (int)dim.LENGTHEXP,
                    LengthExpSpecified = dim.LENGTHEXPSpecified,
                    LuminousIntensityExp = (int)dim.LUMINOUSINTENSITYEXP,
                    LuminousIntensityExpSpecified = dim.LUMINOUSINTENSITYEXPSpecified,
                    MassExp = (int)dim.MASSEXP,
                    MassExpSpecified = dim.MASSEXPSpecified,
                    MolarAmountExp = (int)dim.MOLARAMOUNTEXP,
                    MolarAmountExpSpecified = dim.MOLARAMOUNTEXPSpecified,
                    Id = dim.ID,
                    TemperatureExp = (int)dim.TEMPERATUREEXP,
                    TemperatureExpSpecified = dim.TEMPERATUREEXPSpecified,
                    TimeExp = (int)dim.TIMEEXP,
                    TimeExpSpecified = dim.TIMEEXPSpecified,
                    AngleExpSpecified = TryGetAngleExpValue(dim.DESC, out angleExp),
                    AngleExp = angleExp
                });

            // The neutral dimension is added, or replaces a file entry with the same ID, so units
            // referring to it resolve even when the file omits it.
            physicalDimensions[Utils.NeutralPhysicalDimension.Id] = Utils.NeutralPhysicalDimension;

            // A unit naming an unknown dimension ID, a duplicate unit ID or a failing Unit
            // constructor all become UnexpectedUnitError.
            try
            {
                foreach (var mappingUnit in mappingUnits)
                {
                    unitsDictionary.Add(mappingUnit.Id,
                        new Unit(mappingUnit, physicalDimensions[mappingUnit.PhysicalDimensionId]));
                }
            }
            catch
            {
                throw new VeriStandException(ErrorCode.UnableToReadFile, ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources.UnexpectedUnitError);
            }

            // These entries overwrite any file unit with the same key, so the neutral unit name
            // and the empty unit string both resolve to the neutral unit.
            unitsDictionary[MappingObjectProvider.SmartAccess.NEUTRAL_UNIT_NAME] =
                MappingObjectProvider.SmartAccess.NeutralUnit;

            unitsDictionary[string.Empty] = MappingObjectProvider.SmartAccess.NeutralUnit;

            return unitsDictionary;
        }
        /// <summary>
        /// Finds the first DESC entry containing the absolute marker followed directly by True or
        /// False, matched anywhere in the text and ignoring case. It returns whether that word is
        /// true. For example, a marker followed by "FALSE" gives false. A null array or no matching
        /// entry gives true.
        /// </summary>
        private bool GetIsAbsoluteValue(DESC[] description)
        {
            if (description != null)
            {
                // The marker text is inserted into the pattern without escaping, so regex
                // characters in it act as pattern syntax.
                var regex = new Regex("(" + MeasuringCommon.IsAbsoluteDescription + ")(" + true.ToString() + "|" + false.ToString() + ")",
                    RegexOptions.IgnoreCase);
                var isAbsoluteFlagDesc = description.FirstOrDefault(desc => regex.Match(desc.Value).Success);
                if (isAbsoluteFlagDesc != null)
                {
                    return regex.Match(isAbsoluteFlagDesc.Value).Groups[2].Value.Equals(
                        true.ToString().ToUpperInvariant(), StringComparison.OrdinalIgnoreCase);
                }
            }

            return true;
        }

        private bool TryGetAngleExpValue(DESC[] description, out int value)
        {
            if (description != null)
            {
                // Only digits are captured after the angle marker. For example, a marker followed
                // by "2" gives 2 and true, while a minus sign does not match.
                var regex = new Regex("(" + MeasuringCommon.AngleDescription + ")(" + @"\d+" + ")", RegexOptions.IgnoreCase);
                var angleExpDesc = description.FirstOrDefault(desc => regex.Match(desc.Value).Success);
                if (angleExpDesc != null)
                {
                    // Digit runs too large for int make TryParse return false with value 0, so
                    // AngleExpSpecified is false for that dimension.
                    return int.TryParse(regex.Match(angleExpDesc.Value).Groups[2].Value, out value);
                }

            }
            // With no DESC array or no matching entry, the exponent is 0 and is reported as not
            // specified.
            value = 0;
            return false;
        }
    }
}
