// Stand-in for the ASAM XIL framework interfaces (declarations only).
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables.Units;

namespace ASAM.XIL.Interfaces.Framework.Variables.Quantities
{
    public interface IFloatQuantity
    {
        double Value { get; }

        IUnit Unit { get; }

        IBoolQuantity ConvertToBool();

        IIntQuantity ConvertToInt();
    }

    public interface IIntQuantity
    {
        long Value { get; }

        IUnit Unit { get; }

        IBoolQuantity ConvertToBool();

        IFloatQuantity ConvertToFloat();
    }

    public interface IBoolQuantity
    {
        bool Value { get; }

        IFloatQuantity ConvertToFloat();

        IIntQuantity ConvertToInt();
    }

    public interface IStringQuantity
    {
        string Value { get; }
    }

    public interface IQuantityFactory
    {
        IUnit NeutralUnit { get; }

        IBoolQuantity CreateBoolQuantity(bool value);

        IFloatQuantity CreateFloatQuantity(double value, IUnit unit);

        IIntQuantity CreateIntQuantity(long value, IUnit unit);

        IStringQuantity CreateStringQuantity(string value);

        IFloatBoolCurveData CreateFloatBoolCurveData();

        IFloatFloatCurveData CreateFloatFloatCurveData();

        IFloatIntCurveData CreateFloatIntCurveData();

        IFloatStringCurveData CreateFloatStringCurveData();

        IStringBoolCurveData CreateStringBoolCurveData();

        IStringFloatCurveData CreateStringFloatCurveData();

        IStringIntCurveData CreateStringIntCurveData();

        IStringStringCurveData CreateStringStringCurveData();
    }
}
