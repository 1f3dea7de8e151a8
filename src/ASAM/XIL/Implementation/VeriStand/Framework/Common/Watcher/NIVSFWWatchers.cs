/*
 * Defines a duration watcher, a condition watcher and a factory that builds each from one
 * argument. Both watchers check their input in the property setters, and the constructors assign
 * through those setters, so an invalid duration, timeout or condition makes construction throw
 * instead of producing a watcher with bad values. Condition text is checked by building a
 * VeriStand real-time sequence Expression and reading its validity flag. The parsed expression
 * itself is not kept.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using NationalInstruments.VeriStand.RealTimeSequenceDefinitionApi;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Common.Watcher
{
    internal class NIVSFWDurationWatcher : IFWDurationWatcher, IFWWatcher
    {
        private double duration;

        public NIVSFWDurationWatcher(double duration)
        {
            Duration = duration;
        }

        public double Duration
        {
            get
            {
                return duration;
            }
            set
            {
                // Only negative values are rejected, so zero is accepted: 0.0 is stored, while
                // -0.5 throws the invalid-duration error.
                if (value < 0.0)
                {
                    throw AsamExceptionFactory.Create_eCOMMON_INVALID_DURATION();
                }

                duration = value;
            }
        }
    }

    internal class NIVSFWConditionWatcher : IFWConditionWatcher, IFWWatcher
    {
        private string condition;

        /// <summary>
        /// Chains with a timeout of -1.0, which is the one negative value the TimeOut setter lets
        /// through.
        /// </summary>
        public NIVSFWConditionWatcher(string condition)
            : this(condition, -1.0)
        {
        }

        /// <summary>
        /// The initial -1.0 is always overwritten, because the two-argument constructor assigns
        /// TimeOut.
        /// </summary>
        private double timeOut = -1.0;

        public NIVSFWConditionWatcher(string condition, double timeout)
        {
            Condition = condition;
            TimeOut = timeout;
        }

        public string Condition
        {
            get
            {
                return condition;
            }
            set
            {
                ValidateCondition(value);
                condition = value;
            }
        }

        public double TimeOut
        {
            get
            {
                return timeOut;
            }
            set
            {
                // Any value of zero or more passes, and so does exactly -1.0. Every other negative
                // value throws; for example, -2.0 and -0.5 are both rejected.
                if (value < 0.0 && value != -1.0)
                {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.InvalidTimeout);
                }
                timeOut = value;
            }
        }

        private void ValidateCondition(string condition)
        {
            string errorMessage;
            bool isValid;
            // The Expression is built only to get isValid. The object is discarded, so no parsed
            // form of the condition is stored on the watcher.
            new Expression(condition, out isValid, out errorMessage);
            if (!isValid)
            {
                throw AsamExceptionFactory.Create_eCOMMON_TRIGGER_SYNTAX_ERROR(condition);
            }
        }
    }

    /// <summary>
    /// This class is used for creating watchers for stimulation and measurement.
    /// </summary>
    internal class NIVSFWWatcherFactory : IFWWatcherFactory
    {
        #region Construction and copying of factories
        /// <summary>
        /// Constructor creates factory.
        /// Factory can create watcher based on condition.
        /// </summary>
        public NIVSFWWatcherFactory()
        {

        }
        #endregion

        #region IFWWatcherFactory Members

        /// <summary>
        /// Creates condition watcher that trigger watcher event if provided condition will be satisfied.
        /// </summary>
        public IFWConditionWatcher CreateConditionWatcher(string condition)
        {
            // Uses the one-argument constructor, so the watcher gets a TimeOut of -1.0. A syntax
            // error in the condition throws here, before any watcher is returned.
            return new NIVSFWConditionWatcher(condition);
        }

        /// <summary>
        /// Creates duration watcher that trigger watcher event if provided duration will be exceeded.
        /// </summary>
        /// <param name="duration">Duration threshold in seconds.</param>
        public IFWDurationWatcher CreateDurationWatcher(double duration)
        {
            // A negative duration throws from the Duration setter during construction.
            return new NIVSFWDurationWatcher(duration);
        }

        #endregion
    }
}
