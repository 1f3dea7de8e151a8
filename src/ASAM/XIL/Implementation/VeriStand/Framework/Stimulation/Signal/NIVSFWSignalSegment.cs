/*
 * Abstract base for signal segments that stores a free-text comment and makes each subclass report
 * its segment type.
 */
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    internal abstract class NIVSFWSignalSegment : IFWSignalSegment
    {
        public string Comment {get;set;}

        public abstract Interfaces.Framework.Stimulation.Signal.Enum.FWSegmentTypes Type{get;}
    }
}
