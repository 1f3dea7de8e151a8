// Stand-in for the testbench device's value containers: the scalar, vector and signal values its ports read and write.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;

namespace ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer
{
    public class FloatValue : IFloatValue
    {
        public FloatValue(double value)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public class IntValue : IIntValue
    {
        public IntValue(long value)
        {
            Value = value;
        }

        public long Value { get; }
    }

    public class BooleanValue : IBooleanValue
    {
        public BooleanValue(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }

    public class StringValue : IStringValue
    {
        public StringValue(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public class ValueAttributes : IValueAttributes
    {
        public string Unit { get; set; } = string.Empty;
    }

    /// <summary>A vector of values of one type.</summary>
    public abstract class VectorValue<T> : IVectorValue
    {
        protected VectorValue(IEnumerable<T> values)
        {
            Value = new List<T>(values);
        }

        public IList<T> Value { get; }

        public int Count => Value.Count;

        public IValueAttributes Attributes { get; } = new ValueAttributes();
    }

    public class FloatVectorValue : VectorValue<double>, IFloatVectorValue
    {
        public FloatVectorValue(IEnumerable<double> values) : base(values)
        {
        }
    }

    public class IntVectorValue : VectorValue<long>, IIntVectorValue
    {
        public IntVectorValue(IEnumerable<long> values) : base(values)
        {
        }
    }

    public class BooleanVectorValue : VectorValue<bool>, IBooleanVectorValue
    {
        public BooleanVectorValue(IEnumerable<bool> values) : base(values)
        {
        }
    }

    public class StringVectorValue : VectorValue<string>, IStringVectorValue
    {
        public StringVectorValue(IEnumerable<string> values) : base(values)
        {
        }
    }

    public class SignalValue : ISignalValue
    {
        public SignalValue(IVectorValue xVector, IVectorValue fcnValues)
        {
            XVector = xVector;
            FcnValues = fcnValues;
        }

        public IVectorValue XVector { get; }

        public IVectorValue FcnValues { get; }
    }

    /// <summary>Named signals sharing one x-axis.</summary>
    public class SignalGroupValue : ISignalGroupValue
    {
        private readonly IList<string> names;

        public SignalGroupValue(IVectorValue xVector, IList<string> names, IList<IVectorValue> yVectors)
        {
            XVector = xVector;
            this.names = names;
            YVectors = yVectors;
        }

        public IVectorValue XVector { get; }

        public IList<IVectorValue> YVectors { get; }

        public ISignalValue ExtractSignalValue(string name)
        {
            int index = names.IndexOf(name);
            if (index < 0)
            {
                throw new KeyNotFoundException($"The signal group holds no signal '{name}'.");
            }
            return new SignalValue(XVector, YVectors[index]);
        }
    }

    public class ValueFactory : IValueFactory
    {
        public IFloatValue CreateFloatValue(double value)
        {
            return new FloatValue(value);
        }

        public IIntValue CreateIntValue(long value)
        {
            return new IntValue(value);
        }

        public IBooleanValue CreateBooleanValue(bool value)
        {
            return new BooleanValue(value);
        }

        public IStringValue CreateStringValue(string value)
        {
            return new StringValue(value);
        }
    }

    /// <summary>Turns scalar values of any kind into one kind, for vectors of samples.</summary>
    internal static class Values
    {
        public static double ToDouble(IBaseValue value)
        {
            switch (value)
            {
                case IFloatValue f: return f.Value;
                case IIntValue i: return i.Value;
                case IBooleanValue b: return b.Value ? 1.0 : 0.0;
                case IStringValue s: return double.Parse(s.Value, CultureInfo.InvariantCulture);
                default: throw new InvalidCastException($"{value?.GetType().Name ?? "null"} is no scalar value.");
            }
        }

        public static bool IsScalar(IBaseValue value)
        {
            return value is IFloatValue || value is IIntValue || value is IBooleanValue || value is IStringValue;
        }

        /// <summary>A vector of the kind of <paramref name="kind"/>, the samples converted to it.</summary>
        public static IVectorValue ToVector(IBaseValue kind, IList<IBaseValue> samples)
        {
            switch (kind)
            {
                case IIntValue _:
                    return new IntVectorValue(samples.Select(s => (long)ToDouble(s)));
                case IBooleanValue _:
                    return new BooleanVectorValue(samples.Select(s => ToDouble(s) != 0.0));
                case IStringValue _:
                    return new StringVectorValue(samples.Select(s => s is IStringValue text ? text.Value : ToDouble(s).ToString("R", CultureInfo.InvariantCulture)));
                default:
                    return new FloatVectorValue(samples.Select(ToDouble));
            }
        }
    }
}
