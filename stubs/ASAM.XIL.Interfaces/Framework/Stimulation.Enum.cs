// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.Stimulation.Enum
{
    public enum StimulationState
    {
        eDefinition = 0,
        STATE_STOPPED = eDefinition,
        Descriptive = eDefinition,
        eRunning = 1,
        STATE_STARTED = eRunning
    }
}
