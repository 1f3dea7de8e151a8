using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables.Units;
using NationalInstruments.CBSCommon.UsiDotNetApi;
using NationalInstruments.VeriStand;
using NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework;
using NI.USI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    /// <summary>
    /// Data logger for Measurement Data Format (MDF)
    /// </summary>
    internal class MdfDataLogger : IDataLogger
    {
        /// <summary>
        /// One file per logger; it is created in the constructor and stays open until StopLogging
        /// or Dispose closes it.
        /// </summary>
        private UsiFile usiFile;
        /// <summary>
        /// Keyed by variable name only, so the same variable name in two tasks or acquisition
        /// configurations makes the constructor throw on the duplicate key.
        /// </summary>
        private Dictionary<string, UsiChannel> usiDataChannels;
        private Dictionary<string, UsiChannel> usiTimeChannels; //1to1 mapping between task and time channel

        /// <summary>
        /// Static and shared by all instances, so the serializer for HDcomment is built only once.
        /// </summary>
        static XmlSerializer serializer = new XmlSerializer(typeof(HDcomment));
        /// <summary>
        /// Creates and initializes MdfDataLogger along with the recorder result
        /// </summary>
        /// <param name="recorderResult"><see cref="ELNELIORecorderResult"/></param>
        /// <param name="fileName">Name of the file created by this class to record the data</param>
        public MdfDataLogger(ELNELIORecorderResult recorderResult, string fileName)
        {
            RecorderResult = recorderResult;
            usiDataChannels = new Dictionary<string, UsiChannel>();
            usiTimeChannels = new Dictionary<string, UsiChannel>();
            Dictionary<string, IUnit> mdfUnits = new Dictionary<string, ASAM.XIL.Interfaces.Framework.Variables.Units.IUnit>();

            // The file is created here, so every channel group and channel below must be set
            // before the first CommitTransaction.
            usiFile = new UsiFile(fileName, MeasuringCommon.Mdf4FileType, tUsiOpenMode.USI_OPEN_MODE_CREATE);

            try
            {
                // USI calls a acquisition calibration group to a task
                UsiChannelGroup[] chanGroups = recorderResult.GetTaskNames().Select(task => new UsiChannelGroup(task)).ToArray();
                // Groups are attached before their channels are filled in; each group name is the task
                // name and is used as the key for the time channel.
                usiFile.SetChannelGroups(chanGroups);

                // set attributes for tasks and add channels for that task
                foreach (UsiChannelGroup chanGroup in chanGroups)
                {
                    // The task's port name goes on the group and on every data channel of the task, so
                    // the MDF reader can see which port each channel came from.
                    string portName = recorderResult.GetPortName(chanGroup.Name);
                    chanGroup.SetStringProperty("si_tx_path", portName);

                    // you need a dedicated time channel that will be controllable to store xvalues
                    UsiChannel timeChan = new UsiChannel("Time", tUsiType.USI_TYPE_FLOAT64, "s");
                    // One time channel per task. AddData uses this map both to tell whether a task is
                    // known and to find where its x values go.
                    usiTimeChannels.Add(chanGroup.Name, timeChan);
                    // The time channel is the first channel of the group, ahead of all the data
                    // channels.
                    List<UsiChannel> chanCollection = new List<UsiChannel>{ timeChan };

                    // Add properties to all channels to store acquisition configuration name and port
                    List<Tuple<UsiChannel, string> > chanAttributes = new List<Tuple<UsiChannel, string>>();

                    // add channel for each acquisition configuration
                    foreach (string acqConfig in recorderResult.GetAcquisitionConfigurationNames(chanGroup.Name))
                    {
                        // get all variables
                        foreach (string curVar in recorderResult.GetVariableNames(chanGroup.Name, acqConfig))
                        {
                            // Type and unit come from the recorder result, not from sample data,
                            // because no samples exist while the channels are being laid out.
                            tUsiType chanDataType = recorderResult.GetVariableUsiType(chanGroup.Name, acqConfig, curVar);
                            IUnit usedChanUnit = recorderResult.GetVariableUnit(chanGroup.Name, acqConfig, curVar);

                            // keep track of the units to add to unit specification in the end
                            if (!mdfUnits.ContainsKey(usedChanUnit.Name))
                            {
                                // Only the first unit object seen for a name is kept; a later unit
                                // with the same name but other factors is dropped from the unit spec.
                                mdfUnits[usedChanUnit.Name] = usedChanUnit;
                            }

                            // get data type and unit of variable as they are not inferable from data
                            // events are not included in curve data objects but are logged as other variables and need special handling
                            UsiChannel dataChan = new UsiChannel(curVar, chanDataType, usedChanUnit.Name);

                            chanAttributes.Add(new Tuple<UsiChannel, string>(dataChan, acqConfig));
                            chanCollection.Add(dataChan);
                            // A duplicate variable name across tasks throws ArgumentException here,
                            // before the file is committed.
                            usiDataChannels.Add(dataChan.Name, dataChan);
                        }
                    }

                    //assign channels to grouptask
                    chanGroup.SetChannels(chanCollection.ToArray());

                    // Properties are set only after SetChannels has attached the channels to the
                    // group.
                    foreach (var attribute in chanAttributes)
                    {
                        attribute.Item1.SetStringProperty("description", attribute.Item2); // store name of acq config in MDF description as attribute is not respected
                        attribute.Item1.SetStringProperty("si_tx_path", portName);
                    }
                }

                // set unit spec after all variables in tasks are iterated
                usiFile.SetStringProperty("description", SerializedUnitInfo(mdfUnits));

                //Setting the absolute start of the first measurement
                usiFile.FileTimestamp = recorderResult.AcquisitionStartTime + 2082844800; //Add datetime.Date(1904, 1, 1) because the conversion to Double in XILApi includes the timespan

                //Commit the channel setup to the file
                usiFile.CommitTransaction();
            }
            catch
            {
                // The file created above is released, since the caller gets no logger to dispose.
                usiFile.Dispose();
                throw;
            }
        }

        /// <inheritdoc/>
        public ELNELIORecorderResult RecorderResult { get; }

        /// <inheritdoc/>
        public void AddData(ELNELIORecorderResult recorderResult)
        {
            // With no tasks at startup no groups were created, so later data has nowhere to go and
            // is ignored.
            if (usiTimeChannels.Count == 0)
            {
                // data logger is inactive as no new signals are recorded after startup
                return;
            }

            // Tasks that were not known when the file was created are skipped without an error.
            foreach (string taskName in recorderResult.GetTaskNames())
            {
                // write xvalues of taskname
                if (usiTimeChannels.TryGetValue(taskName, out UsiChannel timeChan))
                {
                    // All variables of one task share one time axis, so x values are appended only
                    // once per call. This assumes every signal of the task has the same x vector.
                    bool isTimeWritten = false;
                    // write data of all variables
                    foreach (string acquisitionConfigurationName in recorderResult.GetAcquisitionConfigurationNames(taskName))
                    {
                        foreach (string variableName in recorderResult.GetVariableNames(taskName, acquisitionConfigurationName))
                        {
                            // Variables that appear after startup have no channel and are dropped.
                            if (usiDataChannels.TryGetValue(variableName, out UsiChannel dataChan))
                            {
                                // Values are written in the channel's unit, converted from each quantity's own unit.
                                IUnit chanUnit = RecorderResult.GetVariableUnit(taskName, acquisitionConfigurationName, variableName);
                                switch (recorderResult.GetSignalByAbstractIdentifier(acquisitionConfigurationName, dataChan.Name))
                                {
                                    // Float signals append doubles to both the time channel and
                                    // the data channel.
                                    case IFloatFloatCurveData iFloatFloatCurveData:
                                        {
                                            // store x values once for a tasks all variables - apply to time chan
                                            if (!isTimeWritten)
                                            {
                                                (timeChan).AppendDoubleData(
                                                    iFloatFloatCurveData.XValues.Select(item => item.Value)
                                                     .ToArray());

                                                // time is written for this task
                                                isTimeWritten = true;
                                            }

                                            // store y values (FcnValues) for each variable
                                            dataChan.AppendDoubleData(
                                                iFloatFloatCurveData.FcnValues.Select(item => ToUnit(item.Value, item.Unit, chanUnit)).ToArray());
                                        }
                                        break;
                                    // Int signals keep float time values but write their y values
                                    // as long data.
                                    case IFloatIntCurveData iFloatIntCurveData:
                                        {
                                            // store x values once for a tasks all variables
                                            if (!isTimeWritten)
                                            {
                                                timeChan.AppendDoubleData(
                                                    iFloatIntCurveData.XValues.Select(item => item.Value)
                                                     .ToArray());

                                                // time is written for this task
                                                isTimeWritten = true;
                                            }

                                            // store y values (FcnValues) for each variable
                                            dataChan.AppendLongData(
                                                iFloatIntCurveData.FcnValues.Select(item => (long)Math.Round(ToUnit(item.Value, item.Unit, chanUnit))).ToArray());
                                        }
                                        break;
                                    // String signals keep float time values but write their y
                                    // values as string data.
                                    case IFloatStringCurveData iFloatStringCurveData:
                                        {
                                            // store x values once for a tasks all variables
                                            if (!isTimeWritten)
                                            {
                                                timeChan.AppendDoubleData(
                                                    iFloatStringCurveData.XValues.Select(item => item.Value)
                                                     .ToArray());

                                                // time is written for this task
                                                isTimeWritten = true;
                                            }

                                            // store y values (FcnValues) for each variable
                                            dataChan.AppendStringData(
                                                iFloatStringCurveData.FcnValues.Select(item => item.Value).ToArray());
                                        }
                                        break;
                                    default:
                                        // Any other curve data type aborts the whole AddData call
                                        // before the commit, so data already appended for this
                                        // call stays uncommitted.
                                        throw new VeriStandException(ErrorCode.XilApiDataNotInitialized, Resources.UnexpectedSignalData);
                                }
                            }
                        }
                    }
                }
            }
            // One commit per AddData call writes all tasks' appended samples together.
            usiFile.CommitTransaction();
        }

        /// <inheritdoc/>
        public void StopLogging()
        {
            //Commit all the logged data to the file and release the resources
            usiFile.Close();
        }

        /// <summary>
        /// Disposes class
        /// </summary>
        public void Dispose()
        {
            // StopLogging may already have closed the file, so it is closed again only if it is
            // still open.
            if (usiFile.IsOpen)
            {
                usiFile.Close();
            }
            usiFile.Dispose();
        }

        /// <summary>
        /// Converts a value from one unit into another through SI (SI value = value * Factor + Offset).
        /// </summary>
        private static double ToUnit(double value, IUnit from, IUnit to)
        {
            return (value * from.Factor + from.Offset - to.Offset) / to.Factor;
        }

        /// <summary>
        /// Create XML string according to XSD
        /// https://www.asam.net/standards/detail/cal/schemafiles/clatag
        /// https://www.asam.net/standards/detail/mdf/schemafiles/unitinfo
        /// </summary>
        /// <param name="channelUnits">Unit information to serialize</param>
        /// <returns>serialized unit information in XILAPI XML format</returns>
        private static string SerializedUnitInfo(Dictionary<string, IUnit> channelUnits)
        {
            // The unit spec is serialized to XML and stored as the file's description property.
            using (StringWriter stringWriter = new StringWriter())
            {
                HDcomment root = new HDcomment
                {
                    TX = new TX()
                };

                // units are required for XILAPI channels in MDF file. others are optional
                if (channelUnits.Values.Count != 0)
                {
                    // The UNITSPEC element is present only when at least one unit exists;
                    // otherwise the comment holds only TX.
                    root.UNITSPEC = new UNITSPEC();
                    UNITSPEC unitSpec = root.UNITSPEC;

                    // collect physical dimensions for units
                    Dictionary<string, IPhysicalDimension> allUsedPhysDims = new Dictionary<string, IPhysicalDimension>();
                    foreach (IUnit channelUnit in channelUnits.Values)
                    {
                        // Physical dimensions are de-duplicated by name, and the first instance
                        // seen wins.
                        if (!allUsedPhysDims.ContainsKey(channelUnit.PhysicalDimension.Name))
                        {
                            allUsedPhysDims[channelUnit.PhysicalDimension.Name] = channelUnit.PhysicalDimension;
                        }
                    }

                    // The array size equals the unit count, and every unit fills exactly one slot.
                    unitSpec.UNITS = new UNITSPECUNIT[channelUnits.Count];
                    int i = 0;
                    foreach (IUnit channelUnit in channelUnits.Values)
                    {
                        unitSpec.UNITS[i] = new UNITSPECUNIT()
                        {
                            ID = channelUnit.Name,
                            DISPLAYNAME = channelUnit.DisplayName,
                            FACTORSITOUNIT = channelUnit.Factor,
                            FACTORSITOUNITSpecified = true,
                            OFFSETSITOUNIT = channelUnit.Offset,
                            OFFSETSITOUNITSpecified = true,
                            PHYSICALDIMENSIONREF = new UNITSPECUNITPHYSICALDIMENSIONREF() { IDREF = channelUnit.PhysicalDimension.Name },
                            SHORTNAME = channelUnit.Name,
                            DESC = new DESC[] {
                                new DESC()
                                {
                                    // The schema has no absolute-unit field, so the flag is
                                    // written as text in DESC, for example "ISABSOLUTE=TRUE".
                                    Value = MeasuringCommon.IsAbsoluteDescription + (channelUnit.IsAbsolute ? "TRUE" : "FALSE"),
                                    lang = "en"
                                }
                            }
                        };
                        i++;
                    }

                    // add physical dims used for unit spec
                    unitSpec.PHYSICALDIMENSIONS = new UNITSPECPHYSICALDIMENSION[allUsedPhysDims.Count];
                    // The same counter is reused for the dimensions array, so it has to be reset
                    // to zero.
                    i = 0;
                    foreach (IPhysicalDimension physicalDimension in allUsedPhysDims.Values)
                    {
                        unitSpec.PHYSICALDIMENSIONS[i] = new UNITSPECPHYSICALDIMENSION()
                        {
                            ID = physicalDimension.Name,
                            CURRENTEXP = physicalDimension.Current,
                            CURRENTEXPSpecified = physicalDimension.Current != 0,
                            LENGTHEXP = physicalDimension.Length,
                            LENGTHEXPSpecified = physicalDimension.Length != 0,
                            LUMINOUSINTENSITYEXP = physicalDimension.LuminousIntensity,
                            LUMINOUSINTENSITYEXPSpecified = physicalDimension.LuminousIntensity != 0,
                            MASSEXP = physicalDimension.Mass,
                            MASSEXPSpecified = physicalDimension.Mass != 0,
                            MOLARAMOUNTEXP = physicalDimension.MolarAmount,
                            MOLARAMOUNTEXPSpecified = physicalDimension.MolarAmount != 0,
                            SHORTNAME = physicalDimension.Name,
                            TEMPERATUREEXP = physicalDimension.Temperature,
                            TEMPERATUREEXPSpecified = physicalDimension.Temperature != 0,
                            TIMEEXP = physicalDimension.Time,
                            TIMEEXPSpecified = physicalDimension.Time != 0,
                            DESC = new DESC[] {
                                new DESC()
                                {
                                    // Angle has no exponent attribute, so it is written into DESC,
                                    // for example "ANGLE-EXP=0". Zero exponents for the other
                                    // dimensions are left out through the Specified flags.
                                    Value = MeasuringCommon.AngleDescription + physicalDimension.Angle,
                                    lang = "en"
                                }
                            }
                            
                        };
                        i++;
                    }
                }

                // The raw serializer output is unindented, and the XDocument round trip below
                // reformats it.
                serializer.Serialize(stringWriter, root);

                // add newlines, indentation and the xml declaration to the output so the result is human readable
                string formattedSerializedContent = XDocument.Parse(stringWriter.ToString()).ToString();
                // Validation runs before the text is written, so a unit spec that does not match
                // the schema fails the constructor.
                MeasuringCommon.ValidateWithSchemaFiles(formattedSerializedContent);
                return formattedSerializedContent;
            }
        }
    }
}
