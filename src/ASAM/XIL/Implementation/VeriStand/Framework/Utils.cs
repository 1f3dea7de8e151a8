using System;
using System.Collections.Generic;
using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Units;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;

namespace ASAM.XIL.Implementation.VeriStand.Framework
{
    internal static class Utils
    {
        /// <summary>
        /// Reference point for converting between DateTime values and Unix-style time offsets;
        /// fixed to UTC so the result does not depend on the local time zone.
        /// </summary>
        public static readonly DateTime UnixEpochTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Dimension with every exponent zero, used where a quantity has no physical dimension.
        /// </summary>
        public static readonly MappingUnitListPhysicalDimension NeutralPhysicalDimension =
            new MappingUnitListPhysicalDimension
            {
                Id = "NO_DIM", AngleExp = 0, CurrentExp = 0, LengthExp = 0, LuminousIntensityExp = 0, MassExp = 0,
                MolarAmountExp = 0, TemperatureExp = 0, TimeExp = 0
            };

        /// <summary>
        /// Converts the IBooleanVectorValue given by the testbench into an IList.
        /// </summary>
        /// <param name="booleanVectorValue">the values from the testbench</param>
        /// <param name="firstIndex">the output reference for the first not converted index</param>
        /// <param name="downsampling">the downsampling factor (e.g. to convert only every x-th element in the list)</param>
        /// <param name="framework">Needed to create the Quantities</param>
        /// <returns>an IList containing the quantities that corresponds to the data provided by the testbench</returns>
        public static IList<IBoolQuantity> BooleanVectorValueToListOfQuantities(
            IBooleanVectorValue booleanVectorValue, ref long firstIndex, long downsampling, IFramework framework)

        {
            var quantityFactory = framework.QuantityFactory;
            // Preallocates exactly the number of elements the loop will add, so the list never
            // regrows.
            var outputList = new List<IBoolQuantity>((int)GetOutputBufferLength(booleanVectorValue, firstIndex, downsampling));

            long i;
            // Starts at the carried-over offset and takes every downsampling-th sample.
            for (i = firstIndex; i < booleanVectorValue.Value.Count; i += downsampling)
            {
                outputList.Add(quantityFactory.CreateBoolQuantity(booleanVectorValue.Value[(int)i]));
            }

            firstIndex = i - booleanVectorValue.Count;
            return outputList;
        }

        /// <summary>
        /// Converts the IFloatVectorValue given by the testbench into an IList.
        /// </summary>
        /// <param name="floatVectorValue">the values from the testbench</param>
        /// <param name="firstIndex">the output reference for the first not converted index</param>
        /// <param name="downsampling">the downsampling factor (e.g. to convert only every x-th element in the list)</param>
        /// <param name="framework">Needed to create the Quantities</param>
        /// <returns>a List containing the quantities that corresponds to the data provided by the testbench</returns>
        public static List<IFloatQuantity> FloatVectorValueToListOfQuantities(
            IFloatVectorValue floatVectorValue, ref long firstIndex, long downsampling, IFramework framework)
        {
            var quantityFactory = framework.QuantityFactory;
            IUnit floatVectorValueUnit;
            // An unknown or unmapped unit name must not abort the conversion; such values fall
            // back to the neutral unit.
            try
            {
                floatVectorValueUnit = framework.Mapping.GetUnitByName(floatVectorValue.Attributes.Unit);
            }
            catch (Exception)
            {
                floatVectorValueUnit = quantityFactory.NeutralUnit;
            }
            // Same stride and carry-over rules as the boolean conversion.
            var outputList = new List<IFloatQuantity>((int)GetOutputBufferLength(floatVectorValue, firstIndex, downsampling));

            long i;
            for (i = firstIndex; i < floatVectorValue.Value.Count; i += downsampling)
            {
                outputList.Add(quantityFactory.CreateFloatQuantity(floatVectorValue.Value[(int)i], floatVectorValueUnit));
            }

            firstIndex = i - floatVectorValue.Count;
            return outputList;
        }

        /// <summary>
        /// Converts the IIntVectorValue given by the testbench into an IList.
        /// </summary>
        /// <param name="intVectorValue">the values from the testbench</param>
        /// <param name="firstIndex">the output reference for the first not converted index</param>
        /// <param name="downsampling">the downsampling factor (e.g. to convert only every x-th element in the list)</param>
        /// <param name="framework">Needed to create the Quantities</param>
        /// <returns>an IList containing the quantities that corresponds to the data provided by the testbench</returns>
        public static IList<IIntQuantity> IntVectorValueToListOfQuantities(IIntVectorValue intVectorValue,
            ref long firstIndex, long downsampling, IFramework framework)
        {
            var quantityFactory = framework.QuantityFactory;
            IUnit intVectorValueUnit;
            // Unit lookup failures fall back to the neutral unit instead of propagating.
            try
            {
                intVectorValueUnit = framework.Mapping.GetUnitByName(intVectorValue.Attributes.Unit);
            }
            catch (Exception)
            {
                intVectorValueUnit = quantityFactory.NeutralUnit;
            }
            // Same stride and carry-over rules as the boolean conversion.
            var outputList = new List<IIntQuantity>((int)GetOutputBufferLength(intVectorValue, firstIndex, downsampling));

            long i;
            for (i = firstIndex; i < intVectorValue.Value.Count; i += downsampling)
            {
                outputList.Add(quantityFactory.CreateIntQuantity(intVectorValue.Value[(int)i], intVectorValueUnit));
            }

            firstIndex = i - intVectorValue.Count;
            return outputList;
        }

        /// <summary>
        /// Converts the IStringVectorValue given by the testbench into an IList.
        /// </summary>
        /// <param name="stringVectorValue">the values from the testbench</param>
        /// <param name="firstIndex">the output reference for the first not converted index</param>
        /// <param name="downsampling">the downsampling factor (e.g. to convert only every x-th element in the list)</param>
        /// <param name="framework">Needed to create the Quantities</param>
        /// <returns>an IList containing the quantities that corresponds to the data provided by the testbench</returns>
        public static IList<IStringQuantity> StringVectorValueToListOfQuantities(
            IStringVectorValue stringVectorValue, ref long firstIndex, long downsampling, IFramework framework)
        {
            var quantityFactory = framework.QuantityFactory;
            // Same stride and carry-over rules as the boolean conversion; strings carry no unit.
            var outputList = new List<IStringQuantity>((int)GetOutputBufferLength(stringVectorValue, firstIndex, downsampling));

            long i;
            for (i = firstIndex; i < stringVectorValue.Value.Count; i += downsampling)
            {
                outputList.Add(quantityFactory.CreateStringQuantity(stringVectorValue.Value[(int)i]));
            }

            firstIndex = i - stringVectorValue.Count;
            return outputList;
        }

        /// <summary>
        /// Valid indexes run from 0 to count - 1, or up to count itself when canBeEqualToCount is
        /// set, which allows the position just after the last element. Example: count 5 allows
        /// 0..4, or 0..5.
        /// </summary>
        public static void CheckIndex(ulong index, bool canBeEqualToCount, int count)
        {
            var maxIndex = canBeEqualToCount ? count : count - 1;
            // The range check against int.MaxValue runs first so the cast to int cannot wrap a
            // large ulong into a small or negative value.
            if (index > int.MaxValue || (int)index > maxIndex)
            {
                throw AsamExceptionFactory.Create_eSTIMULUS_INDEX_OUT_OF_RANGE(index.ToString(), maxIndex);
            }
        }

        /// <summary>
        /// Calculates the needed bufferlength for an IList to save the output.
        /// </summary>
        /// <param name="vectorValue">the output buffer from the testbench</param>
        /// <param name="firstIndex">the first not converted index</param>
        /// <param name="downsampling">the downsampling factor (e.g. to convert only every x-th element in the list)</param>
        private static long GetOutputBufferLength(IVectorValue vectorValue, long firstIndex, long downsampling)
        {
            // Also covers an empty buffer and an offset carried past its end: nothing is
            // converted.
            if (firstIndex >= vectorValue.Count)
            {
                return 0;
            }
            // Counts the indexes firstIndex, firstIndex + d, ... below Count. Example: Count 10,
            // firstIndex 2, d 3 gives 1 + 7 / 3 = 3 (indexes 2, 5, 8).
            return 1 + (vectorValue.Count - firstIndex - 1) / downsampling;
        }
    }
}
