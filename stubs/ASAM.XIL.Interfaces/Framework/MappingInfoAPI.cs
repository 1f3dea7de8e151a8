// Stand-in for the ASAM XIL framework interfaces (declarations only).
using ASAM.XIL.Interfaces.Framework.MappingInfoAPI.Enum;
using ASAM.XIL.Interfaces.Framework.Variables.Units;

namespace ASAM.XIL.Interfaces.Framework.MappingInfoAPI
{
    public interface IFrameworkMapping
    {
        IFrameworkMappingInfo GetFrameworkMappingInfoByLabelName(string labelName);

        IUnit GetUnitByName(string unitName);
    }

    public interface IFrameworkMappingInfo
    {
        FrameworkVariableType Type { get; }

        ITestbenchMappingInfo TestbenchMappingInfo { get; }
    }

    public interface ITestbenchMappingInfo
    {
        string LabelName { get; }

        string PortInstanceName { get; }

        TestbenchValueType FcnAxisType { get; }
    }
}
