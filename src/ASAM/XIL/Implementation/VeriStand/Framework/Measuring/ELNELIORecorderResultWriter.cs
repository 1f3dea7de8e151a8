/*
 * Stores where and how recorder results are written: file name, overwrite flag, storage type and
 * MDF version. Every setter validates its input and writes under one shared lock, and Copy takes
 * the same lock so the snapshot cannot mix old and new field values. Getters read the fields
 * without the lock. A new writer starts with memory storage, overwrite on, and an empty file name
 * and version.
 */
using System;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Common.DocumentHandling;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Measuring;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring
{
	internal class ELNELIORecorderResultWriter : IRecorderResultWriter, IFrameworkDocumentManager
	{
		/// <summary>
		/// Serialises every setter and Copy on the same writer; each writer, including each copy,
		/// has its own lock object.
		/// </summary>
		private readonly object _recorderStateLock;
		
		private string _fileName;
		
		private bool _overwrite;
		
		private string _type;

		private string _version;

		public ELNELIORecorderResultWriter()
		{
			_overwrite = true;
			_fileName = string.Empty;
			_type = MeasuringCommon.MemoryStorage;
            _version = string.Empty;
			_recorderStateLock = new object();
		}

		public string FileName
		{
			get { return _fileName; }
			set
			{
				lock (_recorderStateLock)
				{
					if (string.IsNullOrEmpty(value))
					{
						throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.eFW_OTHER_FAIL);
					}

					_fileName = value;
				}
			}
		}

		public bool Overwrite
		{
			get { return _overwrite; }
			set
			{
				lock (_recorderStateLock)
				{
					_overwrite = value;
				}
			}
		}

		public string Type
		{
			get { return _type; }
			set
			{
				lock (_recorderStateLock)
				{
                    // Matches either constant in any letter case; null matches neither and throws.
                    if (!string.Equals(value, MeasuringCommon.Mdf4FileType, StringComparison.InvariantCultureIgnoreCase)
                        && !string.Equals(value, MeasuringCommon.MemoryStorage, StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(string.Format(Resources.UnsupportedType, string.Format("{0}, {1}", MeasuringCommon.Mdf4FileType, MeasuringCommon.MemoryStorage)));
                    }

                    // Stored upper-cased, so a later read returns the upper-case form whatever
                    // case was passed in.
                    _type = value.ToUpper();
				}
			}
		}

		public string Version
		{
			get { return _version; }
			set
			{
				lock(_recorderStateLock)
				{
					// Null or empty clears the version instead of throwing.
					if (string.IsNullOrEmpty(value))
					{
						_version = string.Empty;
						return;
					}

					Version version;

					try
					{
						// System.Version throws on a single number, non-numeric parts or negative
						// parts, and every such failure becomes the same invalid-format error.
						version = new Version(value);
					}
					catch
					{
						throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.MdfVersionInvalidFormat);
					}

					// Version can have at most 3 positive numbers, e.g. value="4.0.0" => version.Major=4, version.Minor=0, version.Build=0
					if (version.Major == -1 || // If Major/Minor are negative then parameter has invalid format
						version.Minor == -1 ||
						(version.Revision != -1) || // If revision has value then passed parameter has at one more "dot" in format
						(version.Major > 99 || version.Minor > 99 || version.Build > 99)) // Check for a valid number, as X.Y.Z => max number is "99.99.99"
					{
						throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.MdfVersionInvalidFormat);
					}
					
					// Only major 4, minor 0 and an absent or zero build pass: "4.0" and "4.0.0"
					// are accepted, while "4.1" and "4.0.1" throw not-supported.
					if (version.Major != 4 || version.Minor != 0 || (version.Build != -1 && version.Build != 0))
					{
						throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(string.Format(Resources.MdfVersionNotSupported, value));
					}

					// Both accepted spellings are stored as the same constant, so "4.0" and
					// "4.0.0" read back identically.
					_version = MeasuringCommon.MdfVersion40;
				}
			}
		}

		#region Public methods

		/// <summary>
		/// The object initializer assigns the private fields directly, so the copy takes the values
		/// as they are without running the setters' checks again.
		/// </summary>
		public ELNELIORecorderResultWriter Copy()
		{
            lock (_recorderStateLock)
            {
                return new ELNELIORecorderResultWriter()
                {
					_fileName = _fileName,
					_overwrite = _overwrite,
					_type = _type,
                    _version = _version
                };
            }
		}

		#endregion
	}
}
