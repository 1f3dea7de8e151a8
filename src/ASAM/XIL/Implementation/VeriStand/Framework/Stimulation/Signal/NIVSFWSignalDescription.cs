/*
 * Serves as the base for signal descriptions. It keeps a name and comment, tracks which
 * description sets currently hold it, and turns itself into sampled curve data. Sets are linked
 * and unlinked through AtAdd and AtRemove. The Name setter consults every linked set, so a name
 * any of them already lists is refused. CreateCurveData converts this framework description into a
 * testbench description, samples it at the given rate, and picks a curve type from the runtime
 * types of the resulting x vector and function values. Any failure along that path, including an
 * unsupported pair of vector types, is rethrown as a generic framework failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using NationalInstruments.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    internal class NIVSFWSignalDescription : IFWSignalDescription, INIFWSignalDescription
    {
        #region Members

        private IFramework _framework;
        private string _name;
        /// <summary>
        /// A HashSet, so calling AtAdd twice with the same set keeps a single entry and one
        /// AtRemove unlinks it.
        /// </summary>
        private HashSet<IFWSignalDescriptionSet> _signalDescriptionSets = new HashSet<IFWSignalDescriptionSet>();

        #endregion

        public NIVSFWSignalDescription(IFramework framework)
        {
            // Stored for CreateCurveData, which hands it to the transformer and the conversion
            // helpers and reads its QuantityFactory.
            _framework = framework;
        }

        #region Public Methods

        public string Comment { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value == null)
                {
                    // Null is refused with a null-pointer error before any linked set is
                    // consulted.
                    throw AsamExceptionFactory.CreateError(Interfaces.Framework.Error.FrameworkErrorCodes.FW_NULL_POINTER, "Name");
                }
                // The check does not exclude this description itself, so any value equal to a name
                // that a linked set reports counts as a duplicate.
                if (_signalDescriptionSets.Any(signalDescriptionSet => signalDescriptionSet.Names.Contains(value)))
                {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(string.Format(Properties.Resources.DuplicateSignalDescriptionName, value));
                }

                // Assigned only after both checks pass, so a rejected name leaves the previous
                // name unchanged.
                _name = value;
            }
        }

        #endregion

        #region INIFWSignalDescription

        public ICurveData CreateCurveData(double sampleRate)
        {
            #region Try transform

            try
            {
                // Built for each call with the save-to-file transformation type and this
                // description's framework; its output is sampled once at sampleRate.
                FwToTbSignalTransformer transformer = new FwToTbSignalTransformer(FwToTbSignalTransformer.TransformationType.eForSaveToFile, _framework);
                var tbSignalDescription = transformer.FwToTbSignalDescription(this);
                var signalValue = tbSignalDescription.CreateSignalValue(sampleRate);

                var quantityFactory = _framework.QuantityFactory;

                {
                    // A single index variable is shared by the conversion calls and passed by ref,
                    // so a helper may advance it; it is reset to 0 before the function values are
                    // converted.
                    long xVectorIndex = 0;
                    // A float x vector pairs with float, boolean, int or string function values;
                    // every path inside this branch returns or throws, so execution never falls
                    // through to the string x-vector test.
                    if (signalValue.XVector is IFloatVectorValue xVectorFloat)
                    {
                        var xVectorQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.FloatVectorValueToListOfQuantities(xVectorFloat, ref xVectorIndex, 1, _framework);

                        {
                            // The reset makes the function-value conversion start at 0, wherever
                            // the x-vector conversion left the index.
                            xVectorIndex = 0;
                            if (signalValue.FcnValues is IFloatVectorValue fcnValuesFloat)
                            {
                                // Checked in the order float, boolean, int, string, and the first
                                // type that matches decides the curve kind, e.g. float x with int
                                // values yields float-int curve data.
                                List<IFloatQuantity> fcnValuesFloatQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.FloatVectorValueToListOfQuantities(fcnValuesFloat, ref xVectorIndex, 1, _framework);
                                var floatFloatCurve = quantityFactory.CreateFloatFloatCurveData();
                                floatFloatCurve.XValues = xVectorQuants;
                                floatFloatCurve.FcnValues = fcnValuesFloatQuants;
                                return floatFloatCurve;
                            }

                            if (signalValue.FcnValues is IBooleanVectorValue fcnValuesBool)
                            {
                                IList<IBoolQuantity> fcnValuesBoolQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.BooleanVectorValueToListOfQuantities(fcnValuesBool, ref xVectorIndex, 1, _framework);
                                var floatBoolCurve = quantityFactory.CreateFloatBoolCurveData();
                                floatBoolCurve.XValues = xVectorQuants;
                                floatBoolCurve.FcnValues = fcnValuesBoolQuants;
                                return floatBoolCurve;
                            }

                            if (signalValue.FcnValues is IIntVectorValue fcnValuesInt)
                            {
                                IList<IIntQuantity> fcnValuesIntQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.IntVectorValueToListOfQuantities(fcnValuesInt, ref xVectorIndex, 1, _framework);
                                var floatIntCurve = quantityFactory.CreateFloatIntCurveData();
                                floatIntCurve.XValues = xVectorQuants;
                                floatIntCurve.FcnValues = fcnValuesIntQuants;
                                return floatIntCurve;
                            }

                            if (signalValue.FcnValues is IStringVectorValue fcnValuesString)
                            {
                                IList<IStringQuantity> fcnValuesStringQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.StringVectorValueToListOfQuantities(fcnValuesString, ref xVectorIndex, 1, _framework);
                                var floatStringCurve = quantityFactory.CreateFloatStringCurveData();
                                floatStringCurve.XValues = xVectorQuants;
                                floatStringCurve.FcnValues = fcnValuesStringQuants;
                                return floatStringCurve;
                            }

                            // Function values of any other vector type end here and, through the
                            // catch below, reach the caller as a generic framework failure.
                            throw new UnexpectedErrorException();
                        }
                    }

                    // A string x vector supports the same four function-value kinds, tested with
                    // boolean first.
                    if (signalValue.XVector is IStringVectorValue xVectorString)
                    {
                        IList<IStringQuantity> xVectorQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.StringVectorValueToListOfQuantities(xVectorString, ref xVectorIndex, 1, _framework);

                        {
                            // Reset for the same reason as in the float branch, since the string
                            // x-vector conversion also receives the index by ref.
                            xVectorIndex = 0;
                            if (signalValue.FcnValues is IBooleanVectorValue fcnValuesBool)
                            {
                                IList<IBoolQuantity> fcnValuesBoolQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.BooleanVectorValueToListOfQuantities(fcnValuesBool, ref xVectorIndex, 1, _framework);
                                var stringBoolCurve = quantityFactory.CreateStringBoolCurveData();
                                stringBoolCurve.XValues = xVectorQuants;
                                stringBoolCurve.FcnValues = fcnValuesBoolQuants;
                                return stringBoolCurve;
                            }

                            if (signalValue.FcnValues is IFloatVectorValue fcnValuesFloat)
                            {
                                var fcnValuesFloatQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.FloatVectorValueToListOfQuantities(fcnValuesFloat, ref xVectorIndex, 1, _framework);
                                var stringFloatCurve = quantityFactory.CreateStringFloatCurveData();
                                stringFloatCurve.XValues = xVectorQuants;
                                stringFloatCurve.FcnValues = fcnValuesFloatQuants;
                                return stringFloatCurve;
                            }

                            if (signalValue.FcnValues is IIntVectorValue fcnValuesInt)
                            {
                                IList<IIntQuantity> fcnValuesIntQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.IntVectorValueToListOfQuantities(fcnValuesInt, ref xVectorIndex, 1, _framework);
                                var stringIntCurve = quantityFactory.CreateStringIntCurveData();
                                stringIntCurve.XValues = xVectorQuants;
                                stringIntCurve.FcnValues = fcnValuesIntQuants;
                                return stringIntCurve;
                            }

                            if (signalValue.FcnValues is IStringVectorValue fcnValuesString)
                            {
                                IList<IStringQuantity> fcnValuesStringQuants = global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.StringVectorValueToListOfQuantities(fcnValuesString, ref xVectorIndex, 1, _framework);
                                var stringStringCurve = quantityFactory.CreateStringStringCurveData();
                                stringStringCurve.XValues = xVectorQuants;
                                stringStringCurve.FcnValues = fcnValuesStringQuants;
                                return stringStringCurve;
                            }

                            // Function values of an unmatched type alongside a string x vector end
                            // here, like the float case.
                            throw new UnexpectedErrorException();
                        }
                    }
                }
                // Reached when the x vector is neither a float vector nor a string vector.
                throw new UnexpectedErrorException();
            }
            catch (Exception ex)
            {
                // Every exception from the try block, including the UnexpectedErrorException
                // thrown above, is passed to the factory and rethrown as a generic framework
                // failure.
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(ex);

            }
            #endregion
        }

        public void AtAdd(IFWSignalDescriptionSet signalDescriptionSet)
        {
            // Links a set so that later renames are checked against its names; adding a set that
            // is already linked changes nothing.
            _signalDescriptionSets.Add(signalDescriptionSet);
        }

        public void AtRemove(IFWSignalDescriptionSet signalDescriptionSet)
        {
            // Unlinks the set so that its names no longer block a rename; removing a set that was
            // never added is a no-op.
            _signalDescriptionSets.Remove(signalDescriptionSet);
        }
        #endregion
    }
}
