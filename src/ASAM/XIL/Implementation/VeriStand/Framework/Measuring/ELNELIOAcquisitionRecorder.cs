/*
 * Collects the results of an acquisition. ResetRecorderResult builds a fresh ELNELIORecorderResult
 * from the configurations and start time, then creates a data logger through DataLoggerFactory
 * with the current writer. AddData passes incoming results to that logger, and Stop ends logging.
 * RecorderResult returns an empty result until the first reset. Changes to the shared state are
 * guarded by stateLock.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager;
using ASAM.XIL.Interfaces.Framework.Measuring;
using System;
using System.Collections.Generic;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring {
    internal class ELNELIOAcquisitionRecorder : IAcquisitionRecorder, IRecorderResultConsumer {
        public ELNELIOAcquisitionRecorder()
        {
            stateLock = new object();
            dataLogger = null;
            configuration = new ELNELIOAcquisitionRecorderConfiguration();
            writer = new ELNELIORecorderResultWriter();
        }

        public IAcquisitionRecorderConfiguration Configuration => configuration;

        public IRecorderResult RecorderResult {
            get {
                lock(stateLock) {
                    return dataLogger == null ? new ELNELIORecorderResult() : dataLogger.RecorderResult;
                }
            }
        }

        public IRecorderResultWriter RecorderResultWriter {
            get => writer;
            set {
                lock(stateLock) {
                    writer = value;
                }
            }
        }

        /// <summary>
        /// ResetRecorderResult must run before this method, because dataLogger is created only
        /// there.
        /// </summary>
        public void AddData(ELNELIORecorderResult recorderResult) {
            lock(stateLock) {
                dataLogger.AddData(recorderResult);
            }
        }

        public void ResetRecorderResult(IList<IAcquisitionConfiguration> acquisitionConfigurations, double acquisitionStartTime) {
            lock (stateLock) {
                try {
                    var result = new ELNELIORecorderResult();
                    // The new result is built before the old logger is disposed, so a build
                    // failure leaves the previous logger in place. Any failure is rethrown as
                    // eFW_OTHER_FAIL.
                    result.ResetRecorderResult(acquisitionConfigurations, configuration, acquisitionStartTime);

                    dataLogger?.Dispose();
                    dataLogger = DataLoggerFactory.CreateDataLogger(result, RecorderResultWriter);
                } catch (Exception ex) {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(ex);
                }

            }
        }

        /// <summary>
        /// Stop does not take stateLock, and it needs a logger created by an earlier reset.
        /// </summary>
        public void Stop() {
            dataLogger.StopLogging();
        }

        private IAcquisitionRecorderConfiguration configuration;
        private IRecorderResultWriter writer;
        private IDataLogger dataLogger;
        private object stateLock;
    }
}
