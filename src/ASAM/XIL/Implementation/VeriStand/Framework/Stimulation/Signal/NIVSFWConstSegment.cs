using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWConstSegment" />
    internal class NIVSFWConstSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWConstSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWConstSegment.Value" />
        public IFWSymbol Value { get; set; }

        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eConst;
        #endregion
    }
}
