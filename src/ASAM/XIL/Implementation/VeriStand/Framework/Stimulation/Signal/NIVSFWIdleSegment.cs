using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWIdleSegment" />
    internal class NIVSFWIdleSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWIdleSegment
    {
        #region Public Properties
        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eIdle;
        #endregion
    }
}
