// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.MappingInfoAPI.Enum
{
    public enum FrameworkVariableType
    {
        Int,
        UInt,
        Bool,
        Float,
        String,
        IntVector,
        UIntVector,
        BoolVector,
        FloatVector,
        StringVector,
        IntMatrix,
        UIntMatrix,
        BoolMatrix,
        FloatMatrix,
        StringMatrix,
        FloatIntCurve,
        FloatFloatCurve,
        FloatBoolCurve,
        FloatStringCurve,
        StringIntCurve,
        StringFloatCurve,
        StringBoolCurve,
        StringStringCurve,
        FloatFloatIntMap,
        FloatFloatFloatMap,
        FloatFloatBoolMap,
        FloatFloatStringMap,
        FloatStringIntMap,
        FloatStringFloatMap,
        FloatStringBoolMap,
        FloatStringStringMap,
        StringFloatIntMap,
        StringFloatFloatMap,
        StringFloatBoolMap,
        StringFloatStringMap,
        StringStringIntMap,
        StringStringFloatMap,
        StringStringBoolMap,
        StringStringStringMap
    }

    public enum TestbenchValueType
    {
        Boolean,
        Float,
        Float64,
        Integer,
        String
    }
}
