/*
 * Base for the scalar variables: it holds the identifier, an optional port and the signal curve,
 * which only subclasses may set. ClearSignal does nothing here and is overridden by each typed
 * variable.
 */
using ASAM.XIL.Implementation.VeriStand.TestBench;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.MetaData;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Testbench;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Variables
{
    internal class ELNELIOScalarVariable : IScalarVariable
    {
        private readonly Port portInstance;

        /// <summary>
        /// This constructor leaves portInstance null, so PortInstance returns null; the typed
        /// variables use the two-argument form instead.
        /// </summary>
        public ELNELIOScalarVariable(string variableName)
        {
            this.AbstractIdentifier = variableName;
        }

        public ELNELIOScalarVariable(string variableName, string portName)
        {
            this.AbstractIdentifier = variableName;
            portInstance = new Port();
            portInstance.Name = portName;
        }

        public string AbstractIdentifier { get; }

        public IPort PortInstance
        {
            get { return portInstance; }
        }

        public ICurveData Signal { get; protected set; }

        /// <summary>
        /// The property is get-only and is not assigned in this class, so it reads as null.
        /// </summary>
        public IMetaData TestbenchMetaData { get; }

        public virtual void ClearSignal()
        {
        }
    }
}
