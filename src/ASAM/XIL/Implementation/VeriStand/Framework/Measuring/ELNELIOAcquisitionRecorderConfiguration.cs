/*
 * Holds the acquisition recorder's settings: a downsampling factor that starts at 1 and a variable
 * list that starts empty. The setters reject a factor below 1 and a null or empty list, so the
 * list can be empty only before its first assignment. The setter stores the caller's list itself,
 * not a copy. Reads are not locked.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Variables;
using System.Collections.Generic;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring {
    internal class ELNELIOAcquisitionRecorderConfiguration : IAcquisitionRecorderConfiguration {
        public ELNELIOAcquisitionRecorderConfiguration() {
            downsampling = 1;
            variables = new List<IScalarVariable>();
            startedLock = new object();
        }

        public long Downsampling {
            get => downsampling;
            set {
                lock (startedLock) {
                    // The smallest accepted value is 1. For example, 0 or -3 throws
                    // INVALID_DOWNSAMPLING, and the old value is kept.
                    if (value < 1) {
                        throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.INVALID_DOWNSAMPLING);
                    }
                    downsampling = value;
                }
            }
        }

        public IList<IScalarVariable> Variables {
            get => variables;
            set {
                lock (startedLock) {
                    if (value == null || value.Count.Equals(0)) {
                        throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.NO_ACQUISITION_VAR);
                    }
                    variables = value;
                }
            }
        }

        private long downsampling;
        private IList<IScalarVariable> variables;
        private object startedLock;
    }
}
