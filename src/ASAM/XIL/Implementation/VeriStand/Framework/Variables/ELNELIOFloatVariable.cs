/*
 * Represents a float framework variable whose signal is a curve of float function values over
 * float x values. The constructor fills Signal with empty lists and builds metadata that is
 * neither readable nor writeable and carries the given unit. The unit may be null and can be
 * replaced later through SetUnit, which changes the same metadata object that FrameworkMetaData
 * returns. Read and Write throw NotSupportedException. ClearSignal empties both lists in place.
 */
using System;
using System.Collections.Generic;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.MetaData;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.MetaData;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables.Units;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Variables
{
    internal class ELNELIOFloatVariable : ELNELIOScalarVariable, IFloatVariable
    {
        private FloatMetaData frameworkMetaData;

        /// <summary>
        /// The shorter constructors pass an empty port name and a null unit.
        /// </summary>
        public ELNELIOFloatVariable(string abstractIdentifier)
            : this(abstractIdentifier, string.Empty, null)
        {
        }

        public ELNELIOFloatVariable(string abstractIdentifier, string portInstanceName)
            : this(abstractIdentifier, portInstanceName, null)
        {
        }

        public ELNELIOFloatVariable(string abstractIdentifier, string portInstanceName, IUnit unit)
            : base(abstractIdentifier, portInstanceName)
        {
            // ClearSignal casts Signal to IFloatFloatCurveData, so Signal must stay an object of
            // that kind.
            this.Signal = new FloatFloatCurveData
            {
                FcnValues = new List<IFloatQuantity>(),
                XValues = new List<IFloatQuantity>()
            };
            FloatMetaData floatMetaData = new FloatMetaData();
            floatMetaData.IsReadable = false;
            floatMetaData.IsWriteable = false;
            // The unit is stored as given, so it is null when the shorter constructors are used.
            floatMetaData.Unit = unit;
            this.frameworkMetaData = floatMetaData;
        }

        public IFloatMetaData FrameworkMetaData
        {
            get { return this.frameworkMetaData; }
        }

        public override void ClearSignal()
        {
            if (this.Signal == null)
                return;
            if (((IFloatFloatCurveData)this.Signal).FcnValues != null)
                ((IFloatFloatCurveData)this.Signal).FcnValues.Clear();
            if (((IFloatFloatCurveData)this.Signal).XValues != null)
                ((IFloatFloatCurveData)this.Signal).XValues.Clear();
        }

        /// <summary>
        /// This method throws an exception if the method is called on a wrong side of the interface
        /// </summary>
        public IFloatQuantity Read()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Changes the metadata instance in place, so callers already holding FrameworkMetaData see
        /// the new unit.
        /// </summary>
        public void SetUnit(IUnit unit)
        {
            this.frameworkMetaData.Unit = unit;
        }

        /// <summary>
        /// This method throws an exception if the method is called on a wrong side of the interface
        /// </summary>
        public void Write(IFloatQuantity value)
        {
            throw new NotSupportedException();
        }
    }
}
