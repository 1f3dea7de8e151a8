/*
 * Extension helpers that look up a framework label in the framework mapping and read its testbench
 * side. They return either the testbench label name, or whether ConfigurationUtilities treats its
 * function axis type as scalar.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.MetaData;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Variables
{
    internal static class Utils
    {
        /// <summary>
        /// Performs the same lookup as the string overload below, keyed by the variable's
        /// AbstractIdentifier.
        /// </summary>
        public static string GetTestbenchLabel(this IFrameworkVariable variable, IFramework framework)
        {
            return framework.Mapping.GetFrameworkMappingInfoByLabelName(variable.AbstractIdentifier).TestbenchMappingInfo.LabelName;
        }

        public static string GetTestbenchLabel(this string frameworkLabel, IFramework framework)
        {
            return framework.Mapping.GetFrameworkMappingInfoByLabelName(frameworkLabel).TestbenchMappingInfo.LabelName;
        }

        /// <summary>
        /// Returns whatever IsScalar decides for the mapped function axis type.
        /// </summary>
        public static bool IsMappedToScalarTestbenchVariable(string frameworkLabel, IFramework framework)
        {
            return ConfigurationUtilities.IsScalar(framework.Mapping.GetFrameworkMappingInfoByLabelName(frameworkLabel)
                .TestbenchMappingInfo.FcnAxisType);
        }
    }
}
