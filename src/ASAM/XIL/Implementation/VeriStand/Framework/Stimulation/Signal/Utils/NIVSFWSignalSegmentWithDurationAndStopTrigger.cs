using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils
{
    ///<summary>
    ///Superclass for Signal Segments.
    ///</summary>
    internal abstract class NIVSFWSignalSegmentWithDurationAndStopTrigger : NIVSFWSignalSegment
    {
        private IFWConstSymbol duration;

        /// <summary>
        /// Property Duration.
        /// <p>
        /// This is the duration of the non periodic signal segments (FunctionSegment or CurveSegment)
        /// </summary>
        public IFWConstSymbol Duration {
            get
            {
                return duration;
            }
            set
            {
                // Null is accepted and clears the duration; only a value that is set is checked,
                // and it must be strictly positive, so 0.0 is rejected as well as negatives.
                if (value != null && value.Value <= 0.0)
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_INVALID_DURATION();
                }
                duration = value;
            }
        }

        /// <summary>
        /// Not validated; null means the segment has no stop trigger.
        /// </summary>
        public IFWWatcher StopTrigger { get; set; }
        
    }
}
