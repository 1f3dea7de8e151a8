// Stand-in for the ASAM XIL framework interfaces (declarations only).
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables;

namespace ASAM.XIL.Interfaces.Framework.Common.Symbol
{
    public interface IFWSymbol
    {
    }

    public interface IFWConstSymbol : IFWSymbol
    {
        double Value { get; set; }
    }

    public interface IFWScalarVariableSymbol : IFWSymbol
    {
        IScalarVariable Value { get; set; }
    }

    public interface IFWSignalSymbol : IFWSymbol
    {
        IFWSignalDescription Signal { get; set; }
    }

    public interface IFWSymbolFactory
    {
        IFWConstSymbol CreateConstSymbol();

        IFWConstSymbol CreateConstSymbolByValue(double value);

        IFWScalarVariableSymbol CreateScalarVariableSymbol();

        IFWScalarVariableSymbol CreateScalarVariableSymbolByValue(double value);

        IFWSignalSymbol CreateSignalSymbol();

        IFWSignalSymbol CreateSignalSymbolBySignalDescription(IFWSignalDescription signal);
    }
}
