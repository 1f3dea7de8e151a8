using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables;
using System;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Common.Symbol
{
    /// <summary>
    /// Symbol for a fixed number in a condition; the value starts at 0 until it is set.
    /// </summary>
    internal class NIVSFWConstSymbol : IFWConstSymbol, IFWSymbol
    {
        #region IFWConstSymbol Members
        public double Value { get; set; }

        #endregion
    }

    internal class NIVSFWScalarVariableSymbol : IFWScalarVariableSymbol, IFWSymbol
    {
        #region IFWScalarVariableSymbol Members   
        /// <summary>
        /// Wraps the name in a new scalar variable; the name is not checked here.
        /// </summary>
        public NIVSFWScalarVariableSymbol(string variableName) : this()
        {
            Value = new ELNELIOScalarVariable(variableName);
        }

        /// <summary>
        /// Value stays null until the caller sets it.
        /// </summary>
        public NIVSFWScalarVariableSymbol()
        {

        }

        public IScalarVariable Value { get; set; }
        
        #endregion
    }

    /// <summary>
    /// Symbol for a signal in a condition. A null signal can never be stored through the setter,
    /// but Signal reads as null until it is first set.
    /// </summary>
    internal class NIVSFWSignalSymbol : IFWSignalSymbol, IFWSymbol
    {
        #region IFWSignalSymbol Members
        private IFWSignalDescription signal;
        public IFWSignalDescription Signal
        {
            get
            {
                return signal;
            }
            set
            {
                if (value == null)
                {
                    // "Signal" fills the {0} placeholder of the eARGUMENT_NULL template.
                    throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eARGUMENT_NULL, "Signal");
                }

                signal = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// This class is used for creating symbols for condition.
    /// </summary>
    internal class NIVSFWSymbolFactory : IFWSymbolFactory
    {
        #region Construction and copying of factories
        /// <summary>
        /// Constructor creates factory.
        /// Factory can create const symbol, scalar variable symbol and signal symbol.
        /// </summary>
        public NIVSFWSymbolFactory()
        {
        }
        #endregion

        #region IFWSymbolFactory Members

        /// <summary>
        /// This methods creates new constant symbol and returns it.
        /// </summary>
        /// <returns>New constant symbol.</returns>
        public IFWConstSymbol CreateConstSymbol()
        {
            return new NIVSFWConstSymbol();
        }

        /// <summary>
        /// This methods creates new constant symbol and returns it.
        /// </summary>
        /// <param name="value">Constant value.</param>
        /// <returns>New constant symbol.</returns>
        public IFWConstSymbol CreateConstSymbolByValue(double value)
        {
            return new NIVSFWConstSymbol() { Value = value };
        }

        /// <summary>
        /// This methods creates new scalar variable symbol and returns it.
        /// </summary>
        /// <returns>New scalar variable symbol.</returns>
        public IFWScalarVariableSymbol CreateScalarVariableSymbol()
        {
            return new NIVSFWScalarVariableSymbol();
        }

        /// <summary>
        /// Always throws NotSupportedException; a scalar variable symbol cannot be built from a
        /// plain number.
        /// </summary>
        public IFWScalarVariableSymbol CreateScalarVariableSymbolByValue(double value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This methods creates new signal symbol and returns it.
        /// </summary>
        /// <returns>New signal symbol.</returns>
        public IFWSignalSymbol CreateSignalSymbol()
        {
            // Signal stays null until it is assigned, because the setter's null check only runs on
            // assignment.
            return new NIVSFWSignalSymbol();
        }

        /// <summary>
        /// This methods creates new signal symbol and returns it.
        /// </summary>
        /// <returns>New signal symbol.</returns>
        public IFWSignalSymbol CreateSignalSymbolBySignalDescription(IFWSignalDescription signal)
        {
            // A null signal throws the eARGUMENT_NULL error from the setter here instead of giving
            // back a symbol with no signal.
            return new NIVSFWSignalSymbol() { Signal = signal };
        }

        #endregion
    }
}
