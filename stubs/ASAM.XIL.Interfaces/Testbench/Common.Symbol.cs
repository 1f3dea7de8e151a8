// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using ASAM.XIL.Interfaces.Testbench.Common.Signal;

namespace ASAM.XIL.Interfaces.Testbench.Common.Symbol
{
    public interface ISymbol
    {
    }

    public interface IConstSymbol : ISymbol
    {
        double Value { get; }
    }

    /// <summary>Names a variable whose value the symbol stands for.</summary>
    public interface IStringSymbol : ISymbol
    {
        string Value { get; }
    }

    public interface ISignalSymbol : ISymbol
    {
        ISignalDescription Signal { get; }
    }
}
