/*
 * Holds recording settings (volume, devices, save directory, file name length and playlist
 * options) and raises PropertyChanged whenever a setter stores a new value. Each setter first
 * compares against the stored field, so assigning the current value neither validates nor raises
 * an event. Notifications pass through CallPropertyChangedEvent into the virtual
 * raise_PropertyChanged, which subclasses can override.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
	public class RokuonsanDeviceSetting : INotifyPropertyChanged
	{
		private int _volume;

		private string _outputDevice;

		private string _saveDirectory;

		private int _maxFileNameLength;

		private string _outputRecordingDevice;

		private bool _graphErrorStop;

		private bool _addiTunesPlayList;

		private iTunesRegisterTag _iTunesTag;

		private string _defaultiTunesPlayListName;

		private PropertyChangedEventHandler _propertyChanged;

		public virtual int Volume
		{
			get
			{
				int volume = _volume;
				return volume;
			}
			set
			{
				// Reads back through the getter, which returns _volume, so this is the same
				// comparison as against the field.
				if (value != Volume)
				{
					_volume = value;
					CallPropertyChangedEvent("Volume");
				}
			}
		}

		public virtual string OutputDevice
		{
			get
			{
				string outputDevice = _outputDevice;
				return outputDevice;
			}
			set
			{
				if (_outputDevice != value)
				{
					_outputDevice = value;
					CallPropertyChangedEvent("OutputDevice");
				}
			}
		}

		public virtual string SaveDirectory
		{
			get
			{
				string saveDirectory = _saveDirectory;
				return saveDirectory;
			}
			set
			{
				if (_saveDirectory != value)
				{
					// Directory.Exists returns false for null or empty, so once a directory is set
					// it can never be reset to null. The initial null is never validated because
					// the constructor leaves it unset.
					if (!Directory.Exists(value))
					{
						throw new ArgumentException("有効なディレクトリを指定してください。", "SaveDirectory");
					}
					_saveDirectory = value;
					CallPropertyChangedEvent("SaveDirectory");
				}
			}
		}

		public virtual int MaxFileNameLength
		{
			get
			{
				int maxFileNameLength = _maxFileNameLength;
				return maxFileNameLength;
			}
			set
			{
				if (value != _maxFileNameLength)
				{
					// Accepts 10 through 250 inclusive: 10 and 250 pass, while 9 or 251 throw and
					// leave the old value and raise no event.
					if (value < 10 || value > 250)
					{
						throw new ArgumentOutOfRangeException("MaxFileNameLength");
					}
					_maxFileNameLength = value;
					CallPropertyChangedEvent("MaxFileNameLength");
				}
			}
		}

		public virtual string OutputRecordingDevice
		{
			get
			{
				string outputRecordingDevice = _outputRecordingDevice;
				return outputRecordingDevice;
			}
			set
			{
				if (_outputRecordingDevice != value)
				{
					_outputRecordingDevice = value;
					CallPropertyChangedEvent("OutputRecordingDevice");
				}
			}
		}

		public virtual bool GraphErrorStop
		{
			// Marshals the bool as a single byte when it crosses an unmanaged boundary.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool graphErrorStop = _graphErrorStop;
				return graphErrorStop;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (_graphErrorStop != value)
				{
					_graphErrorStop = value;
					CallPropertyChangedEvent("GraphErrorStop");
				}
			}
		}

		public virtual bool AddiTunesPlayList
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool addiTunesPlayList = _addiTunesPlayList;
				return addiTunesPlayList;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				if (_addiTunesPlayList != value)
				{
					_addiTunesPlayList = value;
					CallPropertyChangedEvent("AddiTunesPlayList");
				}
			}
		}

		public virtual iTunesRegisterTag iTunesTag
		{
			get
			{
				iTunesRegisterTag iTunesTag = _iTunesTag;
				return iTunesTag;
			}
			set
			{
				if (_iTunesTag != value)
				{
					_iTunesTag = value;
					CallPropertyChangedEvent("iTunesTag");
				}
			}
		}

		public virtual string DefaultiTunesPlayListName
		{
			get
			{
				string defaultiTunesPlayListName = _defaultiTunesPlayListName;
				return defaultiTunesPlayListName;
			}
			set
			{
				if (_defaultiTunesPlayListName != value)
				{
					_defaultiTunesPlayListName = value;
					CallPropertyChangedEvent("DefaultiTunesPlayListName");
				}
			}
		}

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler while the delegate is being combined.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value);
			}
		}

		/// <summary>
		/// Only these five fields get defaults; the devices, save directory and tag stay at null or
		/// their default value. Writing the fields directly skips validation and raises no events.
		/// </summary>
		public RokuonsanDeviceSetting()
		{
			_volume = 100;
			_maxFileNameLength = 50;
			_graphErrorStop = true;
			_addiTunesPlayList = false;
			_defaultiTunesPlayListName = "MyRadioRecording";
		}

		protected void CallPropertyChangedEvent(string name)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		protected void CallPropertyChangedEvent()
		{
			// A null property name tells listeners that every property may have changed.
			raise_PropertyChanged(this, new PropertyChangedEventArgs(null));
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler propertyChangedEventHandler = null;
			// Copying the delegate to a local means a handler removed after the null check cannot
			// leave a null delegate to invoke.
			propertyChangedEventHandler = _propertyChanged;
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(sender, e);
			}
		}
	}
}
