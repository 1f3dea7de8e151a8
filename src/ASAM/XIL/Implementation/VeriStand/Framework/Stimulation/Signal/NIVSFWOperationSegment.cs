using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWOperationSegment" />
    internal class NIVSFWOperationSegment : NIVSFWSignalSegment, IFWOperationSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWOperationSegment.LeftSegment" />
        public IFWSignalSegment LeftSegment { get; set; }

        /// <inheritdoc cref="IFWOperationSegment.Operation" />
        public FWOperationTypes Operation { get; set; }

        /// <inheritdoc cref="IFWOperationSegment.RightSegment" />
        public IFWSignalSegment RightSegment { get; set; }

        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eOperation;
        #endregion
    }
}
