// Stand-in for the host API's condition expressions; parsing is handed on to NCalc (package NCalcSync).
// Syntax is NCalc's: operators such as > < == != && || and or not, function calls such as f(x, 1); a
// variable name with characters other than letters, digits and '_' is written in brackets, e.g. [Model\Speed].
using System;
using System.Linq;

namespace NationalInstruments.VeriStand.RealTimeSequenceDefinitionApi
{
    /// <summary>
    /// A parsed condition expression.
    /// </summary>
    public class Expression
    {
        /// <summary>
        /// Parses <paramref name="text"/>; <paramref name="isValid"/> tells whether it is a well-formed
        /// expression and <paramref name="errorMessage"/> why not.
        /// </summary>
        public Expression(string text, out bool isValid, out string errorMessage)
        {
            RealTimeSequenceDefinitionApiUtilities.ExpressionUtilities.GetVariableNames(text, out isValid, out errorMessage);
        }
    }
}

namespace NationalInstruments.VeriStand.RealTimeSequenceDefinitionApiUtilities
{
    /// <summary>
    /// Helpers over condition expressions.
    /// </summary>
    public static class ExpressionUtilities
    {
        /// <summary>
        /// Returns the distinct variable names that <paramref name="expression"/> reads, in order of first
        /// use. When it does not parse, <paramref name="isExpression"/> is false, <paramref name="errorMessage"/>
        /// says why and no names are returned.
        /// </summary>
        public static string[] GetVariableNames(string expression, out bool isExpression, out string errorMessage)
        {
            isExpression = false;
            if (string.IsNullOrWhiteSpace(expression))
            {
                errorMessage = "The expression is empty.";
                return new string[0];
            }

            try
            {
                var parsed = new NCalc.Expression(expression);
                if (parsed.HasErrors())
                {
                    errorMessage = (parsed.Error?.Message + " " + parsed.Error?.InnerException?.Message).Trim();
                    return new string[0];
                }

                string[] names = parsed.GetParameterNames().Distinct().ToArray();
                isExpression = true;
                errorMessage = string.Empty;
                return names;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return new string[0];
            }
        }
    }
}
