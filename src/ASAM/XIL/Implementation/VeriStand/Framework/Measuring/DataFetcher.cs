/*
 * Polls an ICapture on a background thread and passes each fetched result to every registered
 * consumer. Start creates two auto-reset events and a thread running DoWork, which waits
 * FetchInterval milliseconds on the stop event, fetches, and repeats. Stop sets the stop event and
 * blocks until the worker sets the stopped event, so consumers get one last fetch taken after the
 * stop request. The consumer set is shared by the worker and callers, and consumersLock guards
 * every access to it.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Testbench.Common.CaptureResult;
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using NationalInstruments.VeriStand;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring
{
    internal class DataFetcher : ICaptureResultProducer
    {
        private enum FetcherState
        {
            Started,
            Stopped,
        }

        private FetcherState state;
        /// <summary>
        /// A set, so registering the same consumer twice still delivers each result to it once.
        /// </summary>
        private HashSet<ICaptureResultConsumer> consumers;
        private AutoResetEvent stopFetchEvent;
        private AutoResetEvent stoppedFetchEvent;
        private ICapture activeCapture;
        private Exception error;
        private uint fetchInterval;
        private object consumersLock;

        public DataFetcher(ICapture capture)
        {
            activeCapture = capture;
            // Default poll period of 100 ms, which also gives Stop a timeout of 100 * 50 = 5000
            // ms.
            fetchInterval = 100;
            state = FetcherState.Stopped;
            consumers = new HashSet<ICaptureResultConsumer>();
            consumersLock = new object();
        }

        public Exception ErrorOut
        {
            get
            {
                return error;
            }
        }

        public uint FetchInterval
        {
            get
            {
                return fetchInterval;
            }

            set
            {
                // Zero is rejected: the worker's wait would return at once and fetch with no
                // pause, and Stop's wait of fetchInterval * 50 would be zero milliseconds.
                if (value == 0)
                {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.InvalidFetchFrequency);
                }
                fetchInterval = value;
            }
        }

        public void Start()
        {
            if (state == FetcherState.Stopped)
            {
                // Clears the error from an earlier run, so ErrorOut reflects only the run begun
                // here.
                error = null;
                // New events for each run, because Stop disposes the previous pair.
                stopFetchEvent = new AutoResetEvent(false);
                stoppedFetchEvent = new AutoResetEvent(false);
                var thread = new Thread(DoWork);
                thread.Start();
                state = FetcherState.Started;
            }
        }

        public void Stop()
        {
            if (state == FetcherState.Started)
            {
                stopFetchEvent.Set();
                // Waits up to 50 poll periods for the worker to confirm, e.g. 5000 ms at the 100
                // ms default; on timeout it throws before the state or the events are changed.
                if (!stoppedFetchEvent.WaitOne((int)fetchInterval * 50))
                {
                    throw new VeriStandException(ErrorCode.XIL_API_MeasuringFail, Resources.FetchTimedOut);
                }
                state = FetcherState.Stopped;
                stopFetchEvent.Dispose();
                stoppedFetchEvent.Dispose();
            }
        }

        public void RegisterConsumer(ICaptureResultConsumer captureResultConsumer)
        {
            lock (consumersLock)
            {
                consumers.Add(captureResultConsumer);
            }
        }

        public void UnregisterConsumer(ICaptureResultConsumer captureResultConsumer)
        {
            lock (consumersLock)
            {
                consumers.Remove(captureResultConsumer);
            }
        }

        private void DoWork(object stateInfo)
        {
            try
            {
                bool isStopped = false;
                while (!isStopped)
                {
                    // The wait is also the poll delay: it returns false after fetchInterval ms, or
                    // true early once Stop signals.
                    if (stopFetchEvent.WaitOne((int)fetchInterval))
                    {
                        isStopped = true;
                    }
                    // Runs even on the pass that saw the stop signal, so a final fetch happens
                    // before the stopped event is set.
                    Fetch();
                    if (isStopped)
                    {
                        stoppedFetchEvent.Set();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is kept in ErrorOut instead of escaping the thread. Stopped is
                // signalled after it, so Stop does not time out and its caller sees the failure.
                error = ex;
                stoppedFetchEvent.Set();
            }
        }

        private void Fetch()
        {
            ICaptureResult result = activeCapture.Fetch(false);
            // Results are delivered while the lock is held, so RegisterConsumer and
            // UnregisterConsumer block until every consumer's AddData call for this result
            // returns.
            lock (consumersLock)
            {
                foreach (var consumer in consumers)
                {
                    consumer.AddData(result);
                }
            }
        }
    }
}
