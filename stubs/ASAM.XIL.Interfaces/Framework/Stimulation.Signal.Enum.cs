// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum
{
    public enum FWSegmentTypes
    {
        eConst = 0,
        eDataFile = 1,
        eExponential = 2,
        eExp = eExponential,
        eIdle = 3,
        eLoopSeq = 4,
        eLoop = eLoopSeq,
        eWhiteNoise = 5,
        eNoise = eWhiteNoise,
        eOperation = 6,
        ePulse = 7,
        eRamp = 8,
        eRampSlope = 9,
        eSAW_SEGMENT = 10,
        eSaw = eSAW_SEGMENT,
        eSinus = 11,
        eSine = eSinus
    }

    public enum FWOperationTypes
    {
        eADD = 0,
        Add = eADD,
        eSUB = 1,
        Multiply = 2
    }

    public enum FWInterpolationTypes
    {
        eLinear = 0,
        Linear = eLinear,
        eHold = 1,
        Zoh = eHold,
        eNearest = 2,
        Cubic = 3
    }
}
