/*
 * Represents a boolean framework variable whose signal is a curve of boolean function values over
 * float x values. The constructor fills the inherited Signal with empty lists and marks the
 * framework metadata as neither readable nor writeable. Read and Write throw
 * NotSupportedException, so the variable only carries signal data. ClearSignal empties both lists
 * in place and keeps the same Signal object.
 */
using System;
using System.Collections.Generic;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.MetaData;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.MetaData;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Variables
{
    internal class ELNELIOBooleanVariable : ELNELIOScalarVariable, IBoolVariable
    {
        private BoolMetaData frameworkMetaData;

        /// <summary>
        /// Passes an empty port name rather than null, so the base constructor still creates a
        /// Port.
        /// </summary>
        public ELNELIOBooleanVariable(string abstractIdentifier)
            : this(abstractIdentifier, string.Empty)
        {
        }

        public ELNELIOBooleanVariable(string abstractIdentifier, string portInstanceName)
            : base(abstractIdentifier, portInstanceName)
        {
            // Both lists start empty, so callers can add points at once. ClearSignal casts Signal
            // to IFloatBoolCurveData, so Signal must stay an object of that kind.
            this.Signal = new FloatBoolCurveData
            {
                FcnValues = new List<IBoolQuantity>(),
                XValues = new List<IFloatQuantity>()
            };
            // Both flags are false, which matches Read and Write throwing.
            BoolMetaData boolMetaData = new BoolMetaData();
            boolMetaData.IsReadable = false;
            boolMetaData.IsWriteable = false;
            this.frameworkMetaData = boolMetaData;
        }

        public IBoolMetaData FrameworkMetaData
        {
            get { return this.frameworkMetaData; }
        }

        public override void ClearSignal()
        {
            if (this.Signal == null)
                return;
            // Each list is checked for null on its own, because either settable list may have been
            // replaced.
            if (((IFloatBoolCurveData)this.Signal).FcnValues != null)
                ((IFloatBoolCurveData)this.Signal).FcnValues.Clear();
            if (((IFloatBoolCurveData)this.Signal).XValues != null)
                ((IFloatBoolCurveData)this.Signal).XValues.Clear();
        }

        /// <summary>
        /// This method throws an exception if the method is called on a wrong side of the interface
        /// </summary>
        public IBoolQuantity Read()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This method throws an exception if the method is called on a wrong side of the interface
        /// </summary>
        public void Write(IBoolQuantity value)
        {
            throw new NotSupportedException();
        }
    }
}
