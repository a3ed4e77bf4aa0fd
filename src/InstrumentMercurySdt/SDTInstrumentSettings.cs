using System.IO;
using CalroVex.CommonComponents.General;
using CalroVex.InstrumentMercurySdt.Properties;
using CalroVex.InstrumentSupport;
using CalroVex.MercuryDeviceSupport;

namespace CalroVex.InstrumentMercurySdt
{
    /// <summary>
    /// Provides settings specific to the DSC/TGA/SDT
    /// </summary>
    public class SDTInstrumentSettings : InstrumentItemBase, IMercuryInstrumentSettings
    {
        #region Settings

        /// <summary>
        /// Gets or sets whether the auto-sampler is enabled or not
        /// </summary>
        public bool AutoSamplerEnabled
        {
            get
            {
                return _autoSamplerEnabled;
            }
            set
            {
                _autoSamplerEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the data value
        /// </summary>
        public int Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                OnPropertyChanged();
            }
        }

        #endregion


        #region Private Properties

        /// <summary>
        /// AutoSamplerEnabled defaults to true until it is read or copied.
        /// </summary>
        private bool _autoSamplerEnabled = true;

        /// <summary>
        /// Data defaults to 7 until it is read or copied.
        /// </summary>
        private int _data = 7;

        #endregion


        /// <summary>
        /// The read order must mirror WriteToBinary: base data first, then one bool, then one
        /// Int32. Swapping them corrupts both values.
        /// </summary>
        public override void ReadFromBinary(BinaryReader reader, int instrumentVersion)
        {
            base.ReadFromBinary(reader, instrumentVersion);

            // These set the fields directly, so loading from binary raises no PropertyChanged.
            _autoSamplerEnabled = reader.ReadBoolean();
            _data = reader.ReadInt32();
        }

        /// <summary>
        /// Writes to binary.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="instrumentVersion">The instrument version.</param>
        public override void WriteToBinary(BinaryWriter writer, int instrumentVersion)
        {
            // instrumentVersion is passed only to the base class. These two fields are written the
            // same way for every version.
            base.WriteToBinary(writer, instrumentVersion);

            writer.Write(AutoSamplerEnabled);
            writer.Write(Data);
        }

        /// <summary>
        /// WARNING! Be sure to implement property changed notifications for your instrument settings class' properties!
        /// Since these property changed events are handled within the UI, the instrument settings class MUST fire off
        /// these property changed notifications. Class properties can be simple data types, but primarily should
        /// be <a href="https://msdn.microsoft.com/en-us/library/system.collections.objectmodel.observablecollection(v=vs.110).aspx">ObservableCollection</a>>
        /// types.
        /// <para>Implemented as an <a href="https://msdn.microsoft.com/en-us/library/8627sbea.aspx">interface event</a></para>
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="SDTInstrumentSettings.PropertyChanged"/> event and synchronizes the properties.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Copying the handler to a local means an unsubscribe between the check and the call
            // cannot leave it null.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }


        #region ICloneable and IDeepCopyableFrom Members

        /// <summary>
        /// Creates a new object that is a copy of the current one.
        /// </summary>
        /// <returns>A new object that is a copy of this one.</returns>
        public override object Clone()
        {
            // Clone relies entirely on CopyFrom, so any new setting must be copied there as well.
            SDTInstrumentSettings copy = new SDTInstrumentSettings();
            copy.CopyFrom(this);
            return copy;
        }

        /// <summary>
        /// Copies the data from the one object to this one if they are of the same type.
        /// </summary>
        /// <param name="o">The object whose data will become the data of this object.</param>
        public override void CopyFrom(object o)
        {
            base.CopyFrom(o);
            // Any object other than SDTInstrumentSettings makes settingsToCopy null, and that null
            // is what the next check receives.
            CheckParameter.ForNull(o, null);
            SDTInstrumentSettings settingsToCopy = o as SDTInstrumentSettings;
            CheckParameter.ForAsFailure(settingsToCopy, null);
            // These assign through the properties, so each copied value raises PropertyChanged and
            // the UI is refreshed.
            AutoSamplerEnabled = settingsToCopy.AutoSamplerEnabled;
            Data = settingsToCopy.Data;
        }

        #endregion
    }
}
