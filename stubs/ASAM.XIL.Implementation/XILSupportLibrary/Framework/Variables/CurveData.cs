// Stand-in for the ASAM XIL support library: curve data (x values and function values).

namespace ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities.ComplexQuantityData
{
    using System.Collections.Generic;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;

    /// <summary>x values and function values, both empty lists at first.</summary>
    public abstract class CurveData<TX, TFcn>
    {
        public IList<TX> XValues { get; set; } = new List<TX>();

        public IList<TFcn> FcnValues { get; set; } = new List<TFcn>();
    }

    public class FloatFloatCurveData : CurveData<IFloatQuantity, IFloatQuantity>, IFloatFloatCurveData
    {
    }

    public class FloatIntCurveData : CurveData<IFloatQuantity, IIntQuantity>, IFloatIntCurveData
    {
    }

    public class FloatBoolCurveData : CurveData<IFloatQuantity, IBoolQuantity>, IFloatBoolCurveData
    {
    }

    public class FloatStringCurveData : CurveData<IFloatQuantity, IStringQuantity>, IFloatStringCurveData
    {
    }

    public class StringFloatCurveData : CurveData<IStringQuantity, IFloatQuantity>, IStringFloatCurveData
    {
    }

    public class StringIntCurveData : CurveData<IStringQuantity, IIntQuantity>, IStringIntCurveData
    {
    }

    public class StringBoolCurveData : CurveData<IStringQuantity, IBoolQuantity>, IStringBoolCurveData
    {
    }

    public class StringStringCurveData : CurveData<IStringQuantity, IStringQuantity>, IStringStringCurveData
    {
    }
}
