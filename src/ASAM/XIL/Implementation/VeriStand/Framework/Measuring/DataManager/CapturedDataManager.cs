using ASAM.XIL.Implementation.VeriStand.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.CaptureResult;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using NationalInstruments.VeriStand;
using System;
using System.Collections.Generic;
using System.Linq;
using ASAM.XIL.Interfaces.Framework;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    /// <summary>
    /// used to store the signal data passed by the asynchronous read interface
    /// </summary>
    internal class CapturedDataManager : IDisposable, ICaptureResultConsumer, IRecorderResultProducer
    {
        /// <summary>
        /// A HashSet, so registering the same consumer twice feeds it only once.
        /// </summary>
        readonly HashSet<IRecorderResultConsumer> consumers;
        IFramework framework;
        object stateLock;
        /// <summary>
        /// The sample index where the next chunk starts. It carries across AddData calls so the x
        /// values continue over chunk boundaries.
        /// </summary>
        long firstIndex;
        readonly string acquisitionConfigurationName;
        readonly string acquisitionConfigurationTaskName;
        readonly long downsampling;
        readonly List<string> variableNames;

        /// <summary>
        /// Ctor
        /// </summary>
        public CapturedDataManager(IFramework framework, IAcquisitionConfiguration acquisitionConfiguration, IAcquisitionRecorder acquisitionRecorder)
        {
            this.framework = framework;
            this.stateLock = new object();
            this.firstIndex = 0;

            consumers = new HashSet<IRecorderResultConsumer>();
            acquisitionConfigurationTaskName = acquisitionConfiguration.TaskName;
            acquisitionConfigurationName = acquisitionConfiguration.Name;
            // The downsampling factor is passed to every vector conversion so time and values are
            // thinned in the same way.
            downsampling = acquisitionRecorder.Configuration.Downsampling;
            variableNames = acquisitionRecorder.Configuration.Variables.Select(variable => variable.AbstractIdentifier).ToList();  // get abstract identifiers
        }

        /// <inheritdoc/>
        public void AddData(ICaptureResult captureResult)
        {
            
            // With no configured variables nothing is built, and consumers are not called.
            if (variableNames.Count == 0)
            {
                // no variables to retrieve
                return;
            }

            // There is always only one signal group in VeriStand
            if (captureResult.SignalGroupNames.Count == 0)
            {
                // no data recorded
                return;
            }


            // More than one group contradicts the single-group assumption above.
            if (captureResult.SignalGroupNames.Count > 1)
            {
                throw new UnexpectedErrorException();
            }

            // Only the first and only signal group is read.
            ISignalGroupValue signalGroupValue = captureResult.GetSignalGroupValue(captureResult.SignalGroupNames[0]);

            if (signalGroupValue.YVectors.Count == 0)
            {
                // no data recorded
                return;
            }

            // Building the result and notifying consumers happen under the same lock as
            // registering consumers, so a consumer never sees a partial chunk.
            lock (stateLock)
            {
                // Prepare Recorder result object and populate it
                ELNELIORecorderResult recorderResult = new ELNELIORecorderResult();

                // Get values
                if (!(signalGroupValue.XVector is IFloatVectorValue floatVectorValue))
                {
                    // The time axis must be float; any other vector type is an error.
                    throw new UnexpectedErrorException();
                }

                // there is a capture result ,but with empty vector. can happen if async capture without limit but rtseq does not log any data
                if (floatVectorValue.Count == 0)
                {
                    // Returning here leaves firstIndex unchanged, so the next chunk continues from
                    // the same index.
                    return;
                }

                // A copy is advanced so that firstIndex only moves after every variable has been
                // converted; an exception part way through leaves it untouched.
                long tmpFirstIndex = firstIndex;
                // The task's time quantities are attached under the acquisition task name.
                List<IFloatQuantity> floatQuantities = Utils.FloatVectorValueToListOfQuantities(floatVectorValue, ref tmpFirstIndex, downsampling, framework); // XTIME
                recorderResult.AddTask(acquisitionConfigurationTaskName, string.Empty, floatQuantities); // no port

                foreach (var variableName in variableNames)
                {
                    // Convert abstract identifier to its testbench label to retrieve it
                    string testbenchLabel = ASAM.XIL.Implementation.VeriStand.Framework.Variables.Utils.GetTestbenchLabel(variableName, framework);
                    // Get signal values
                    ISignalValue signalValue = signalGroupValue.ExtractSignalValue(testbenchLabel); //ExtractSignalValue requires the testbenchLabel

                    // Signal types outside these four cases are skipped without error.
                    switch (signalValue.FcnValues)
                    {
                        case IBooleanVectorValue vectorValue:
                            {
                                // Each variable starts from the same firstIndex as the time axis
                                // so the indices line up. The advanced copy is discarded.
                                long tmpLastIndex = firstIndex;
                                var values = Utils.BooleanVectorValueToListOfQuantities(vectorValue, ref tmpLastIndex, downsampling, framework);

                                recorderResult.AddVariable(acquisitionConfigurationTaskName, acquisitionConfigurationName, new ELNELIOBooleanVariable(variableName));
                                recorderResult.AddVariableData(variableName, values);
                                break;
                            }
                        case IFloatVectorValue vectorValue:
                            {
                                long tmpLastIndex = firstIndex;
                                var values = Utils.FloatVectorValueToListOfQuantities(vectorValue, ref tmpLastIndex, downsampling, framework);

                                recorderResult.AddVariable(acquisitionConfigurationTaskName, acquisitionConfigurationName, new ELNELIOFloatVariable(variableName));
                                recorderResult.AddVariableData(variableName, values);
                                break;
                            }
                        case IIntVectorValue vectorValue:
                            {
                                long tmpLastIndex = firstIndex;
                                var values = Utils.IntVectorValueToListOfQuantities(vectorValue, ref tmpLastIndex, downsampling, framework);

                                recorderResult.AddVariable(acquisitionConfigurationTaskName, acquisitionConfigurationName, new ELNELIOIntVariable(variableName));
                                recorderResult.AddVariableData(variableName, values);
                                break;
                            }
                        case IStringVectorValue vectorValue:
                            {
                                long tmpLastIndex = firstIndex;
                                var values = Utils.StringVectorValueToListOfQuantities(vectorValue, ref tmpLastIndex, downsampling, framework);

                                recorderResult.AddVariable(acquisitionConfigurationTaskName, acquisitionConfigurationName, new ELNELIOStringVariable(variableName));
                                recorderResult.AddVariableData(variableName, values);
                                break;
                            }
                    }
                }

                // update memory, we now have all the values
                firstIndex = tmpFirstIndex;

                // Every registered consumer gets the same result object for this chunk.
                foreach (IRecorderResultConsumer consumer in consumers)
                {
                    consumer.AddData(recorderResult);
                }
            }
        }
        

        /// <inheritdoc/>
        public void Dispose()
        {
        }

        /// <inheritdoc/>
        public void RegisterConsumer(IRecorderResultConsumer recorderResultConsumer)
        {
            // While stateLock HELD: maintain invariant that consumers are all fed a consistent snapshot of measure-results data over time.
            // Acquiring stateLock should ensure the recorder state is Static (from recorderResultConsumer's perspective),
            // and thus RecorderResult starts-off in a consistent state

            lock (stateLock)
            {
                // Registering under the lock means a new consumer starts with the next whole chunk
                // and never joins part way through one.
                consumers.Add(recorderResultConsumer);
            };
        }

        /// <inheritdoc/>
        public void UnregisterConsumer(IRecorderResultConsumer recorderResultConsumer)
        {
            // When stateLock HELD: maintain invariant that consumers are all fed a consistent snapshot of measure-results data over time.
            // Acquiring stateLock should ensure the recorder state is Static (from recorderResultConsumer's perspective),
            // and thus RecorderResult stops as a fully consistent state

            lock (stateLock)
            {
                // Once this returns, the removed consumer gets no further chunks.
                consumers.Remove(recorderResultConsumer);
            };
        }
    }
}
