using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;


namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWOperationSignalDescription" />
    internal class NIVSFWOperationSignalDescription : NIVSFWSignalDescription, IFWOperationSignalDescription
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NIVSFWOperationSignalDescription"/> class.
        /// </summary>
        public NIVSFWOperationSignalDescription() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NIVSFWOperationSignalDescription"/> class.
        /// </summary>
        /// <param name="framework">The framework.</param>
        public NIVSFWOperationSignalDescription(IFramework framework) : base(framework)
        {
        }
        #endregion

        #region Public Properties
        /// <inheritdoc cref="IFWOperationSignalDescription.LeftSignal" />
        public IFWSignalDescription LeftSignal { get; set; }

        /// <inheritdoc cref="IFWOperationSignalDescription.Operation" />
        public FWOperationTypes Operation { get; set; }

        /// <inheritdoc cref="IFWOperationSignalDescription.RightSignal" />
        public IFWSignalDescription RightSignal { get; set; }
        #endregion
    }
}
