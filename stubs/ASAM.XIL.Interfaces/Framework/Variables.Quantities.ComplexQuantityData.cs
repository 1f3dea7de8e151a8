// Stand-in for the ASAM XIL framework interfaces (declarations only).
using System.Collections.Generic;

namespace ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData
{
    public interface ICurveData
    {
    }

    public interface IFloatBoolCurveData : ICurveData
    {
        IList<IFloatQuantity> XValues { get; set; }

        IList<IBoolQuantity> FcnValues { get; set; }
    }

    public interface IFloatFloatCurveData : ICurveData
    {
        IList<IFloatQuantity> XValues { get; set; }

        IList<IFloatQuantity> FcnValues { get; set; }
    }

    public interface IFloatIntCurveData : ICurveData
    {
        IList<IFloatQuantity> XValues { get; set; }

        IList<IIntQuantity> FcnValues { get; set; }
    }

    public interface IFloatStringCurveData : ICurveData
    {
        IList<IFloatQuantity> XValues { get; set; }

        IList<IStringQuantity> FcnValues { get; set; }
    }

    public interface IStringBoolCurveData : ICurveData
    {
        IList<IStringQuantity> XValues { get; set; }

        IList<IBoolQuantity> FcnValues { get; set; }
    }

    public interface IStringFloatCurveData : ICurveData
    {
        IList<IStringQuantity> XValues { get; set; }

        IList<IFloatQuantity> FcnValues { get; set; }
    }

    public interface IStringIntCurveData : ICurveData
    {
        IList<IStringQuantity> XValues { get; set; }

        IList<IIntQuantity> FcnValues { get; set; }
    }

    public interface IStringStringCurveData : ICurveData
    {
        IList<IStringQuantity> XValues { get; set; }

        IList<IStringQuantity> FcnValues { get; set; }
    }
}
