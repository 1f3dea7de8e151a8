using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWRampSlopeSegment" />
    internal class NIVSFWRampSlopeSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWRampSlopeSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWRampSlopeSegment.Offset" />
        public IFWSymbol Offset { get; set; }

        /// <inheritdoc cref="IFWRampSlopeSegment.Slope" />
        public IFWSymbol Slope { get; set; }

        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eRampSlope;
        #endregion
    }
}
