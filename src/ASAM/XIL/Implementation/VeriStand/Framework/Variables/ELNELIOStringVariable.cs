/*
 * Represents a string framework variable whose signal is a curve of string function values over
 * float x values. The constructor fills Signal with empty lists and marks the metadata as neither
 * readable nor writeable. Read and Write throw NotSupportedException, so the variable only carries
 * signal data. ClearSignal empties both lists in place and keeps the same Signal object.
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
    internal class ELNELIOStringVariable : ELNELIOScalarVariable, IStringVariable
    {
        private StringMetaData frameworkMetaData;

        /// <summary>
        /// Passes an empty port name rather than null, so the base constructor still creates a
        /// Port.
        /// </summary>
        public ELNELIOStringVariable(string abstractIdentifier)
            : this(abstractIdentifier, string.Empty)
        {
        }

        public ELNELIOStringVariable(string abstractIdentifier, string portInstanceName)
            : base(abstractIdentifier, portInstanceName)
        {
            // ClearSignal casts Signal to IFloatStringCurveData, so Signal must stay an object of
            // that kind.
            this.Signal = new FloatStringCurveData
            {
                FcnValues = new List<IStringQuantity>(),
                XValues = new List<IFloatQuantity>()
            };
            StringMetaData stringMetaData = new StringMetaData();
            stringMetaData.IsReadable = false;
            stringMetaData.IsWriteable = false;
            this.frameworkMetaData = stringMetaData;
        }

        public IStringMetaData FrameworkMetaData
        {
            get { return this.frameworkMetaData; }
        }

        public override void ClearSignal()
        {
            if (this.Signal == null)
                return;
            // Each list is checked for null on its own, because either settable list may have been
            // replaced.
            if (((IFloatStringCurveData)this.Signal).FcnValues != null)
                ((IFloatStringCurveData)this.Signal).FcnValues.Clear();
            if (((IFloatStringCurveData)this.Signal).XValues != null)
                ((IFloatStringCurveData)this.Signal).XValues.Clear();
        }

        /// <summary>
        /// This method throws an exception if the method is called on a wrong side of the interface
        /// </summary>
        public IStringQuantity Read()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This method throws an exception if the method is called on a wrong side of the interface
        /// </summary>
        public void Write(IStringQuantity value)
        {
            throw new NotSupportedException();
        }
    }
}
