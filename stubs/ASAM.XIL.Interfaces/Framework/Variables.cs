// Stand-in for the ASAM XIL framework interfaces (declarations only).
using ASAM.XIL.Interfaces.Framework.Variables.MetaData;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables.Units;
using ASAM.XIL.Interfaces.Testbench;

namespace ASAM.XIL.Interfaces.Framework.Variables
{
    public interface IFrameworkVariable
    {
        string AbstractIdentifier { get; }
    }

    public interface IScalarVariable : IFrameworkVariable
    {
        IPort PortInstance { get; }

        ICurveData Signal { get; }

        IMetaData TestbenchMetaData { get; }

        void ClearSignal();
    }

    public interface IFloatVariable : IScalarVariable
    {
        IFloatMetaData FrameworkMetaData { get; }

        IFloatQuantity Read();

        void SetUnit(IUnit unit);

        void Write(IFloatQuantity value);
    }

    public interface IIntVariable : IScalarVariable
    {
        IIntMetaData FrameworkMetaData { get; }

        IIntQuantity Read();

        void SetUnit(IUnit unit);

        void Write(IIntQuantity value);
    }

    public interface IBoolVariable : IScalarVariable
    {
        IBoolMetaData FrameworkMetaData { get; }

        IBoolQuantity Read();

        void Write(IBoolQuantity value);
    }

    public interface IStringVariable : IScalarVariable
    {
        IStringMetaData FrameworkMetaData { get; }

        IStringQuantity Read();

        void Write(IStringQuantity value);
    }
}
