// Stand-in for the ASAM XIL support library: quantities (a value with its unit) and their factory.

namespace ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities
{
    using System;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities.ComplexQuantityData;
    using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
    using ASAM.XIL.Interfaces.Framework.Variables.Units;

    public class FloatQuantity : IFloatQuantity
    {
        public FloatQuantity(double value, IUnit unit)
        {
            Value = value;
            Unit = unit ?? SmartAccess.NeutralUnit;
        }

        public double Value { get; }

        public IUnit Unit { get; }

        public IBoolQuantity ConvertToBool()
        {
            return new BoolQuantity(Value != 0.0d);
        }

        public IIntQuantity ConvertToInt()
        {
            return new IntQuantity((long)Math.Round(Value, MidpointRounding.AwayFromZero), Unit);
        }

        public override string ToString()
        {
            return Value + " " + Unit.Name;
        }
    }

    public class IntQuantity : IIntQuantity
    {
        public IntQuantity(long value, IUnit unit)
        {
            Value = value;
            Unit = unit ?? SmartAccess.NeutralUnit;
        }

        public long Value { get; }

        public IUnit Unit { get; }

        public IBoolQuantity ConvertToBool()
        {
            return new BoolQuantity(Value != 0L);
        }

        public IFloatQuantity ConvertToFloat()
        {
            return new FloatQuantity(Value, Unit);
        }

        public override string ToString()
        {
            return Value + " " + Unit.Name;
        }
    }

    public class BoolQuantity : IBoolQuantity
    {
        public BoolQuantity(bool value)
        {
            Value = value;
        }

        public bool Value { get; }

        public IFloatQuantity ConvertToFloat()
        {
            return new FloatQuantity(Value ? 1.0d : 0.0d, SmartAccess.NeutralUnit);
        }

        public IIntQuantity ConvertToInt()
        {
            return new IntQuantity(Value ? 1L : 0L, SmartAccess.NeutralUnit);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    public class StringQuantity : IStringQuantity
    {
        public StringQuantity(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString()
        {
            return Value;
        }
    }

    /// <summary>
    /// Creates quantities and curve data; the neutral unit is the mapping's implicit one.
    /// </summary>
    public class QuantityFactory : IQuantityFactory
    {
        public QuantityFactory(SmartAccess smartAccess)
        {
        }

        public IUnit NeutralUnit => SmartAccess.NeutralUnit;

        public IFloatQuantity CreateFloatQuantity(double value, IUnit unit)
        {
            return new FloatQuantity(value, unit);
        }

        public IIntQuantity CreateIntQuantity(long value, IUnit unit)
        {
            return new IntQuantity(value, unit);
        }

        public IBoolQuantity CreateBoolQuantity(bool value)
        {
            return new BoolQuantity(value);
        }

        public IStringQuantity CreateStringQuantity(string value)
        {
            return new StringQuantity(value);
        }

        public IFloatFloatCurveData CreateFloatFloatCurveData()
        {
            return new FloatFloatCurveData();
        }

        public IFloatIntCurveData CreateFloatIntCurveData()
        {
            return new FloatIntCurveData();
        }

        public IFloatBoolCurveData CreateFloatBoolCurveData()
        {
            return new FloatBoolCurveData();
        }

        public IFloatStringCurveData CreateFloatStringCurveData()
        {
            return new FloatStringCurveData();
        }

        public IStringFloatCurveData CreateStringFloatCurveData()
        {
            return new StringFloatCurveData();
        }

        public IStringIntCurveData CreateStringIntCurveData()
        {
            return new StringIntCurveData();
        }

        public IStringBoolCurveData CreateStringBoolCurveData()
        {
            return new StringBoolCurveData();
        }

        public IStringStringCurveData CreateStringStringCurveData()
        {
            return new StringStringCurveData();
        }
    }
}
