// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.Measuring.Enum
{
    public enum AcquisitionState
    {
        Stopped = 0,
        Started = 1
    }
}
