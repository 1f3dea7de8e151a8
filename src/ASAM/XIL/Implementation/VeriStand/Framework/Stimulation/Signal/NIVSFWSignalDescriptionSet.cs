/*
 * Holds an ordered collection of signal descriptions whose names are unique, plus two string
 * dictionaries of configuration settings. Additions and insertions pass a duplicate-name check
 * first and then notify the description. Removals notify it after it has left the list. Load fills
 * the set from an STI or STZ file by reading it into an intermediate set and transforming that
 * into this one. Save hands the whole set to a writer. Errors from either step are rewrapped as
 * ASAM errors.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Implementation.VeriStand.Testbench.Common.Signal;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Signal.STI;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    internal class NIVSFWSignalDescriptionSet : IFWSignalDescriptionSet
    {
        /// <summary>
        /// Order matters: the indexes used by GetByIndex, Insert and RemoveByIndex refer to
        /// positions in this list.
        /// </summary>
        private List<IFWSignalDescription> items = new List<IFWSignalDescription>();
        private IDictionary<string, string> configurationSettings = new Dictionary<string, string>();
        private IDictionary<string, string> configurationSignalSettings = new Dictionary<string, string>();

        public string Comment { get; set; }

        public IDictionary<string, string> ConfigurationSettings
        {
            // Returns a copy, so callers editing the result do not change the stored settings.
            get { return new Dictionary<string, string>(configurationSettings); }
            // Copied on the way in as well, so later changes to the caller's dictionary do not
            // reach the set; a null value makes the Dictionary constructor throw.
            set { configurationSettings = new Dictionary<string, string>(value); }
        }

        public IDictionary<string, string> ConfigurationSignalSettings
        {
            // Follows the same copy-in, copy-out rule as ConfigurationSettings, with its own
            // separate storage.
            get { return new Dictionary<string, string>(configurationSignalSettings); }
            set { configurationSignalSettings = new Dictionary<string, string>(value); }
        }

        public ulong Count { get { return (ulong)items.Count; } }

        /// <summary>
        /// Builds a new list on every call, in set order, so the result is a snapshot and not a
        /// live view.
        /// </summary>
        public IList<string> Names { get { return items.Select((IFWSignalDescription item) => item.Name).ToList(); } }

        public void Add(IFWSignalDescription signal)
        {
            if (signal == null)
            {
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSTIMULUS_ARGUMENT_NULL, "signal");
            }

            // The duplicate-name check runs before the list changes, so a rejected signal leaves
            // the set untouched and gets no AtAdd call.
            BeforeAdd(signal);

            items.Add(signal);

            AfterAdd(signal);
        }

        public bool Contains(string name)
        {
            // Uses ordinal, case-sensitive string equality, so names differing only in case count
            // as different.
            return items.Any((IFWSignalDescription item) => item.Name == name);
        }

        public IFWSignalDescription GetByIndex(ulong index)
        {
            // Validates against the current count before the ulong index is narrowed to int;
            // Insert passes true for this flag where the lookup and removal methods pass false.
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, false, items.Count);

            return items[(int)index];
        }

        public IFWSignalDescription GetByName(string name)
        {
            IFWSignalDescription signal = items.FirstOrDefault((IFWSignalDescription item) => item.Name == name);
            if (signal == null)
            {
                // Missing names raise an ASAM error here rather than returning null, and
                // RemoveByName relies on this.
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSIGNAL_DESCRIPTION_NOT_FOUND, name);
            }

            return signal;
        }

        public void Insert(IFWSignalDescription item, ulong index)
        {
            if (item == null)
            {
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSTIMULUS_ARGUMENT_NULL, "item");
            }

            // Checks the null argument first, then the index, then the name, so a bad index is
            // reported before any duplicate name.
            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, true, items.Count);

            BeforeAdd(item);

            items.Insert((int)index, item);

            AfterAdd(item);
        }

        public void Load(IFWSignalDescriptionSetReader reader)
        {
            if (reader == null)
            {
                throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_NULL("reader");
            }

            if (reader is IFWSignalDescriptionSetSTIReader)
            {
                IFWSignalDescriptionSetSTIReader stiReader = (IFWSignalDescriptionSetSTIReader)reader;

                // The file check sits outside the try block, so a missing file surfaces as
                // eSTI_FILE_NOT_FOUND and is not rewrapped.
                if (!File.Exists(stiReader.FileName))
                {
                    throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSTI_FILE_NOT_FOUND, stiReader.FileName);
                }
                try
                {
                    ELNELIOSignalDescriptionSet signalDescriptionSet = new ELNELIOSignalDescriptionSet();
                    STIFileIO.Read(stiReader.FileName, signalDescriptionSet);

                    TbToFwSignalTransformer transformer = new TbToFwSignalTransformer();
                    transformer.TbToFwSignalDescriptionSet(signalDescriptionSet, this);
                }
                catch (Exception ex)
                {
                    // Any failure while parsing or transforming, including an ASAM error raised
                    // during the transform, is reported as eSTIMULUS_UNEXPECTED_ERROR with the
                    // original as inner exception.
                    throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSTIMULUS_UNEXPECTED_ERROR, ex, ex.Message);
                }
            }
            else if (reader is IFWSignalDescriptionSetSTZReader)
            {
                IFWSignalDescriptionSetSTZReader stzReader = (IFWSignalDescriptionSetSTZReader)reader;

                if (!File.Exists(stzReader.FileName))
                {
                    throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSTI_FILE_NOT_FOUND, stzReader.FileName);
                }
                try
                {
                    ELNELIOSignalDescriptionSet signalDescriptionSet = new ELNELIOSignalDescriptionSet();
                    // Mirrors the STI branch, using the STZ reader to fill the intermediate set.
                    StzFileIO.Read(stzReader.FileName, signalDescriptionSet);

                    TbToFwSignalTransformer transformer = new TbToFwSignalTransformer();
                    transformer.TbToFwSignalDescriptionSet(signalDescriptionSet, this);
                }
                catch (Exception ex)
                {
                    throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSTIMULUS_UNEXPECTED_ERROR, ex, ex.Message);
                }
            }
            else
            {
                // Only the STI and STZ reader types are supported; any other reader implementation
                // ends here.
                throw new global::NationalInstruments.VeriStand.UnexpectedErrorException();
            }
        }

        public void RemoveAll()
        {
            // The list is emptied before the callbacks run, so each AtRemove sees a set that no
            // longer holds the item. Iterating the copy also keeps the loop intact if a callback
            // changes the set.
            var clone = new List<IFWSignalDescription>(items);
            items.Clear();
            clone.ForEach(AfterRemove);
        }

        public IFWSignalDescription RemoveByIndex(ulong index)
        {
            IFWSignalDescription signal;

            global::ASAM.XIL.Implementation.VeriStand.Framework.Utils.CheckIndex(index, false, items.Count);
            signal = items[(int)index];
            items.RemoveAt((int)index);

            // Notification follows removal, just as in RemoveAll and RemoveByName.
            AfterRemove(signal);

            return signal;
        }

        public IFWSignalDescription RemoveByName(string name)
        {
            IFWSignalDescription signal;

            signal = GetByName(name);
            // GetByName has already thrown if the name is absent, so this Remove always finds and
            // removes that same object.
            items.Remove(signal);

            AfterRemove(signal);

            return signal;
        }

        public void Save(IFWSignalDescriptionSetWriter writer)
        {
            if (writer == null)
            {
                throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_NULL("writer");
            }

            try
            {
                writer.Save(this);
            }
            catch (Exception ex)
            {
                // Every writer failure is rewrapped as eSTIMULUS_SAVE_ERROR, keeping the original
                // as inner exception.
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eSTIMULUS_SAVE_ERROR, ex, ex.Message);
            }
        }

        public IEnumerator<IFWSignalDescription> GetEnumerator()
        {
            // Returns the list's own enumerator, so adding or removing during a foreach makes the
            // next MoveNext throw InvalidOperationException.
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void BeforeAdd(IFWSignalDescription signal)
        {
            // Linear scan over all items; adding the same object twice fails here too, because its
            // name already exists.
            if (items.Any((IFWSignalDescription item) => item.Name == signal.Name))
            {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(string.Format(Resources.DuplicateSignalDescriptionName, signal.Name));
            }
        }

        private void AfterAdd(IFWSignalDescription signal)
        {
            // Only descriptions implementing INIFWSignalDescription are told about the set. Others
            // are stored without any callback.
            INIFWSignalDescription netDescription = signal as INIFWSignalDescription;
            if (netDescription != null)
            {
                netDescription.AtAdd(this);
            }
        }

        private void AfterRemove(IFWSignalDescription signal)
        {
            INIFWSignalDescription netDescription = signal as INIFWSignalDescription;
            if (netDescription != null)
            {
                netDescription.AtRemove(this);
            }
        }
    }
}
