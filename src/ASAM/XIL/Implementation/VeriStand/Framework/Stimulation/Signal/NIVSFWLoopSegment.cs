/*
 * Holds an ordered list of child segments, repeated LoopCount times, and reports eLoopSeq. It does
 * not derive from a segment base class and implements the list operations itself over a private
 * List. Add and Insert reject null with eARGUMENT_NULL. Indexed calls pass through the shared
 * Utils.CheckIndex before the ulong index is cast to int. LoopCount starts at 1 and cannot be set
 * below 1.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;
using System.Collections;
using System.Collections.Generic;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWLoopSegment" />
    internal class NIVSFWLoopSegment : IFWLoopSegment
    {
        //Constructor
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NIVSFWLoopSegment"/> class.
        /// </summary>
        public NIVSFWLoopSegment()
        {
        }
        #endregion

        //Public Properties
        #region Public Properties
        /// <inheritdoc cref="IFWSignalSegment.Comment" />
        public string Comment { get; set; }

        /// <inheritdoc cref="IFWSignalSegment.Type" />
        public FWSegmentTypes Type => FWSegmentTypes.eLoopSeq;
        #endregion

        //Public Methods
        #region Public Methods
        #region Enumerator implementation
        /// <inheritdoc cref="IEnumerable{IFWSignalSegment}.GetEnumerator" />
        public IEnumerator<IFWSignalSegment> GetEnumerator()
        {
            // Enumerates the live list rather than a copy. Adding or removing segments during
            // enumeration makes List's enumerator throw InvalidOperationException.
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator forwards to the generic one, so both walk the same list.
            return GetEnumerator();
        }
        #endregion

        #region Collection implementation

        /// <inheritdoc cref="IFWLoopSegment.Add(IFWSignalSegment)" />
        public void Add(IFWSignalSegment segment)
        {
            // Null is rejected before the list is touched. The same segment instance may be added
            // more than once, because List allows duplicates.
            if (null == segment)
            {
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eARGUMENT_NULL, nameof(segment));
            }
            items.Add(segment);
        }

        /// <inheritdoc cref="IFWLoopSegment.GetByIndex(ulong)" />
        public IFWSignalSegment GetByIndex(ulong index)
        {
            // The index is checked before the cast to int, with the flag set to false for reading
            // an existing item.
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, false, items.Count);
            return items[(int)index];
        }

        /// <inheritdoc cref="IFWLoopSegment.Insert(IFWSignalSegment, ulong)" />
        public void Insert(IFWSignalSegment item, ulong index)
        {
            if (null == item)
            {
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eARGUMENT_NULL, nameof(item));
            }
            // Passes true here, where GetByIndex and RemoveByIndex pass false. List.Insert accepts
            // an index equal to the count, which appends: with 3 items, inserting at 3 adds a
            // fourth at the end.
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, true, items.Count);
            items.Insert((int)index, item);
        }

        /// <inheritdoc cref="IFWLoopSegment.RemoveAll()" />
        public void RemoveAll()
        {
            // Removes only the child segments; LoopCount and Comment keep their values.
            items.Clear();
        }

        /// <inheritdoc cref="IFWLoopSegment.RemoveByIndex(ulong)" />
        public IFWSignalSegment RemoveByIndex(ulong index)
        {
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, false, items.Count);
            // The item is read before RemoveAt so it can be returned, and later items shift down
            // by one. For example, removing index 1 from [a, b, c] returns b and leaves [a, c].
            IFWSignalSegment segment = items[(int)index];
            items.RemoveAt((int)index);
            return segment;
        }
        #endregion
        #endregion

        //Public Properties
        #region Public Properties

        /// <inheritdoc cref="IFWLoopSegment.Count" />
        public ulong Count
        {
            // Converts List's int count to the ulong that the interface uses.
            get { return (ulong)items.Count; }
        }

        /// <inheritdoc cref="IFWLoopSegment.LoopCount" />
        public ulong LoopCount
        {
            get
            {
                return loopCount;
            }

            set
            {
                // Because the type is ulong, 0 is the only value below 1. Setting 0 throws, and 1
                // means a single pass through the children.
                if (value < 1)
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("LoopCount", "[1, MAX (A_UINT64)]");
                }
                loopCount = value;
            }
        }
        #endregion

        //Private Fields
        #region Private Fields

        private List<IFWSignalSegment> items = new List<IFWSignalSegment>();
        /// <summary>
        /// Defaults to 1, which satisfies the setter's lower bound without needing an assignment.
        /// </summary>
        private ulong loopCount = 1;

        #endregion
    }
}
