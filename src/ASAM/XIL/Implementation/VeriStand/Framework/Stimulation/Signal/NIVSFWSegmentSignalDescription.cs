/*
 * Keeps an ordered list of signal segments together with a loop count, forming a segment-based
 * signal description. Segments are added, inserted, read and removed by 64-bit index. Each index
 * first goes through a shared index check with the current count and is then cast to int for the
 * underlying list. Enumeration walks the segments in insertion order. Null segments are refused on
 * Add and Insert, and the loop count cannot be set below one. The parameterless constructor passes
 * a null framework to the base.
 */
using System.Collections;
using System.Collections.Generic;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    internal class NIVSFWSegmentSignalDescription : NIVSFWSignalDescription, IFWSegmentSignalDescription
    {
        public NIVSFWSegmentSignalDescription()
            : this(null)
        {
        }

        private List<IFWSignalSegment> items = new List<IFWSignalSegment>();
        /// <summary>
        /// Starts at 1, the lowest value the LoopCount setter accepts.
        /// </summary>
        private ulong loopCount = 1;

        public NIVSFWSegmentSignalDescription(IFramework framework)
            : base(framework)
        {
            // Goes through the base Name setter, which rejects null and names already listed by
            // linked sets; no sets are linked yet at construction, so this assignment cannot fail
            // on the duplicate check.
            base.Name = string.Empty;
        }

        public ulong Count => (ulong)items.Count;

        public ulong LoopCount
        {
            get
            {
                return loopCount;
            }
            set
            {
                // The type is unsigned, so 0 is the only value this check rejects.
                if (value < 1)
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("LoopCount", "[1, MAX(A_UINT64)]");
                }
                loopCount = value;
            }
        }

        public IEnumerator<IFWSignalSegment> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Appends at the end, so the new segment gets index Count - 1.
        /// </summary>
        public void Add(IFWSignalSegment segment)
        {
            if (segment == null)
            {
                throw AsamExceptionFactory.CreateError(Interfaces.Framework.Error.FrameworkErrorCodes.NULL_POINTER, "segment");
            }
            items.Add(segment);
        }

        public IFWSignalSegment GetByIndex(ulong index)
        {
            // The check runs before the cast and the list access, so reads use only indexes it let
            // through.
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, false, items.Count);
            return items[(int)index];
        }

        public void Insert(IFWSignalSegment item, ulong index)
        {
            if (item == null)
            {
                throw AsamExceptionFactory.CreateError(Interfaces.Framework.Error.FrameworkErrorCodes.NULL_POINTER, "item");
            }
            // Insert passes true as the second check argument, where reads and removals pass
            // false, each with the current count as the bound.
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, true, items.Count);
            items.Insert((int)index, item);
        }

        public void RemoveAll()
        {
            // Only the segments are cleared; the loop count and name keep their values.
            items.Clear();
        }

        public IFWSignalSegment RemoveByIndex(ulong index)
        {
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, false, items.Count);
            // The segment is read before RemoveAt so it can be returned to the caller after
            // removal.
            var foundItem = items[(int)index];
            items.RemoveAt((int)index);
            return foundItem;
        }
    }
}
