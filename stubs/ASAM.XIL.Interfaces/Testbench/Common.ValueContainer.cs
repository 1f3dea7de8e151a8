// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using System.Collections.Generic;

namespace ASAM.XIL.Interfaces.Testbench.Common.ValueContainer
{
    /// <summary>Base of every value a testbench port reads or writes.</summary>
    public interface IBaseValue
    {
    }

    public interface IFloatValue : IBaseValue
    {
        double Value { get; }
    }

    public interface IIntValue : IBaseValue
    {
        long Value { get; }
    }

    public interface IBooleanValue : IBaseValue
    {
        bool Value { get; }
    }

    public interface IStringValue : IBaseValue
    {
        string Value { get; }
    }

    /// <summary>Attributes carried by a value, such as its unit.</summary>
    public interface IValueAttributes
    {
        string Unit { get; }
    }

    public interface IVectorValue : IBaseValue
    {
        int Count { get; }

        IValueAttributes Attributes { get; }
    }

    public interface IFloatVectorValue : IVectorValue
    {
        IList<double> Value { get; }
    }

    public interface IIntVectorValue : IVectorValue
    {
        IList<long> Value { get; }
    }

    public interface IBooleanVectorValue : IVectorValue
    {
        IList<bool> Value { get; }
    }

    public interface IStringVectorValue : IVectorValue
    {
        IList<string> Value { get; }
    }

    /// <summary>One signal: its x-axis and its function values.</summary>
    public interface ISignalValue : IBaseValue
    {
        IVectorValue XVector { get; }

        IVectorValue FcnValues { get; }
    }

    /// <summary>Signals sharing one x-axis.</summary>
    public interface ISignalGroupValue : IBaseValue
    {
        IVectorValue XVector { get; }

        IList<IVectorValue> YVectors { get; }

        ISignalValue ExtractSignalValue(string name);
    }

    public interface IValueFactory
    {
        IFloatValue CreateFloatValue(double value);

        IIntValue CreateIntValue(long value);

        IBooleanValue CreateBooleanValue(bool value);

        IStringValue CreateStringValue(string value);
    }
}
