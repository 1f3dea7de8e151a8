// Stand-in for the ASAM XIL support library: curve data (x values and function values).

namespace ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities.ComplexQuantityData
{
    using System.Collections.Generic;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;

    public class FloatFloatCurveData : IFloatFloatCurveData
    {
        public IList<IFloatQuantity> XValues { get; set; } = new List<IFloatQuantity>();

        public IList<IFloatQuantity> FcnValues { get; set; } = new List<IFloatQuantity>();
    }

    public class FloatIntCurveData : IFloatIntCurveData
    {
        public IList<IFloatQuantity> XValues { get; set; } = new List<IFloatQuantity>();

        public IList<IIntQuantity> FcnValues { get; set; } = new List<IIntQuantity>();
    }

    public class FloatBoolCurveData : IFloatBoolCurveData
    {
        public IList<IFloatQuantity> XValues { get; set; } = new List<IFloatQuantity>();

        public IList<IBoolQuantity> FcnValues { get; set; } = new List<IBoolQuantity>();
    }

    public class FloatStringCurveData : IFloatStringCurveData
    {
        public IList<IFloatQuantity> XValues { get; set; } = new List<IFloatQuantity>();

        public IList<IStringQuantity> FcnValues { get; set; } = new List<IStringQuantity>();
    }

    public class StringFloatCurveData : IStringFloatCurveData
    {
        public IList<IStringQuantity> XValues { get; set; } = new List<IStringQuantity>();

        public IList<IFloatQuantity> FcnValues { get; set; } = new List<IFloatQuantity>();
    }

    public class StringIntCurveData : IStringIntCurveData
    {
        public IList<IStringQuantity> XValues { get; set; } = new List<IStringQuantity>();

        public IList<IIntQuantity> FcnValues { get; set; } = new List<IIntQuantity>();
    }

    public class StringBoolCurveData : IStringBoolCurveData
    {
        public IList<IStringQuantity> XValues { get; set; } = new List<IStringQuantity>();

        public IList<IBoolQuantity> FcnValues { get; set; } = new List<IBoolQuantity>();
    }

    public class StringStringCurveData : IStringStringCurveData
    {
        public IList<IStringQuantity> XValues { get; set; } = new List<IStringQuantity>();

        public IList<IStringQuantity> FcnValues { get; set; } = new List<IStringQuantity>();
    }
}
