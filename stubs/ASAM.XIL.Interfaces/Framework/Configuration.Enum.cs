// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.Configuration.Enum
{
    public enum PortType
    {
        MeasurementAndAcquisition = 0,
        MAPort = MeasurementAndAcquisition,
        eMA = MeasurementAndAcquisition,
        ECUMeasurementCalibrationPort = 1,
        eECUM = ECUMeasurementCalibrationPort,
        ECUCommunicationPort = 2,
        eECUC = ECUCommunicationPort,
        DiagnosisPort = 3,
        eDIAG = DiagnosisPort,
        EESPort = 4,
        eEES = EESPort,
        NetworkPort = 5,
        eNETWORK = NetworkPort
    }
}
