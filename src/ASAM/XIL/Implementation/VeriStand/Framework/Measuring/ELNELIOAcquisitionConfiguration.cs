/*
 * Holds and checks the settings of one acquisition. Each setter that has a rule throws an ASAM
 * error built by AsamExceptionFactory on bad input and leaves the stored value unchanged. The
 * variable list is copied both when it is set and when it is read, so no caller holds a reference
 * to the stored list.
 */
using System.Collections.Generic;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Variables;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring
{
	public class ELNELIOAcquisitionConfiguration : IAcquisitionConfiguration
	{
		private string name;
		/// <summary>
		/// Starts at 1 because the setter rejects zero, so a configuration that is never set still
		/// holds a valid factor.
		/// </summary>
		private ulong downsampling = 1;
		private long retriggering;
		private IFWWatcher startWatcher;
		private double stopDelay;
		private IList<IScalarVariable> variables;

		public ulong Downsampling
		{
			get => downsampling;
			set
			{
				if (value == 0)
				{
					throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eMEASURING_INVALID_SAMPLING_FACTOR);
				}
				downsampling = value;
			}
		}
		public bool EnforceNonRealtimeTriggerException { get; set; }
		public bool EnforceResynchronization { get; set; }
		public string Name
		{
			get => name;
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					throw AsamExceptionFactory.Create_eMEASURING_INVALID_CONFIG_NAME();
				}
				name = value;
			}
		}
		public long Retriggering
		{
			get => retriggering;
			set
			{
				// -1 is the lowest accepted value: -2 throws, while -1, 0 and any positive value
				// are stored.
				if (value < -1)
				{
					throw AsamExceptionFactory.Create_eMEASURING_INVALID_RETRIGGERING();
				}
				retriggering = value;
			}
		}
		public double StartDelay { get; set; }
		public IFWWatcher StartWatcher
		{
			get => startWatcher;
			set
			{
				// Only condition watchers are accepted; null also fails the type test and throws.
				if (!(value is IFWConditionWatcher))
				{
					throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.ConditionWatcherExpectedAsStartTrigger);
				}
				startWatcher = value;
			}
		}

		public double StopDelay
		{
			get => stopDelay;
			set
			{
				// Zero is allowed; only values below zero throw.
				if (value < 0.0d)
				{
					throw AsamExceptionFactory.Create_eMEASURING_INVALID_DELAY();
				}
				stopDelay = value;
			}
		}
        public IFWWatcher StopWatcher { get; set; }
		public string TaskName { get; set; }
		public IList<IScalarVariable> Variables
		{
			get
			{
				// Returns an empty list if Variables was never set, so callers can iterate without
				// a null check.
				if (variables == null)
				{
					return new List<IScalarVariable>();
				}
				// Each read returns a fresh copy, so adding to or removing from the result does
				// not change this configuration.
				return new List<IScalarVariable>(variables);
			}
			set
			{
				// Null or an empty list throws, so once set the stored list always holds at least
				// one variable.
				if (value == null || value.Count == 0)
				{
                    throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eMEASURING_MISSING_NAME);
				}

				variables = new List<IScalarVariable>(value);
			}
		}
	}
}
