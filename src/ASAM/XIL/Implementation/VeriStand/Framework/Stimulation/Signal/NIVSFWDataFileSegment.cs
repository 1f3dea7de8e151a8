/*
 * Holds the settings of a segment that plays a signal from a data file: file name, group and
 * channel paths and sources, time and data vector names, interpolation and a start position.
 * Duration and stop trigger come from the base class, and Type reports eDataFile. Every property
 * is a plain auto-property except Start, whose setter rejects positive infinity.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;
using System;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWDataFileSegment" />
    internal class NIVSFWDataFileSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWDataFileSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWDataFileSegment.ChannelPath" />
        public string ChannelPath { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.ChannelSource" />
        public string ChannelSource { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.DataVectorName" />
        public string DataVectorName { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.FileName" />
        public string FileName { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.GroupName" />
        public string GroupName { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.GroupPath" />
        public string GroupPath { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.GroupSource" />
        public string GroupSource { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.Interpolation" />
        public FWInterpolationTypes Interpolation { get; set; }

        /// <inheritdoc cref="IFWDataFileSegment.Start" />
        public IFWConstSymbol Start
        {
            get => start;

            set
            {
                // Null is accepted and clears the start. Positive infinity is the only value that
                // throws. For example, 12.5 and negative infinity are stored, while
                // double.PositiveInfinity throws eSTIMULUS_ARGUMENT_OUT_OF_RANGE naming "Start".
                if ((value != null) && (Double.IsPositiveInfinity(value.Value)))
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Start", "[MIN(A_FLOAT64), MAX(A_FLOAT64))");
                }
                // The value is stored only after the check, so a rejected value leaves the
                // previous start unchanged.
                start = value;
            }
        }

        /// <inheritdoc cref="IFWDataFileSegment.TimeVectorName" />
        public string TimeVectorName { get; set; }

        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eDataFile;
        #endregion

        #region Private Fields
        /// <summary>
        /// Backing field for Start; it stays null until a value is assigned.
        /// </summary>
        private IFWConstSymbol start;
        #endregion
    }
}
