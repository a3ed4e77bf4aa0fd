/*
 * Holds one tray location's pan while it is being pre-weighed. PreWeightState gives the stages of
 * that work. PreWeighPan keeps each value in a backing field and raises PropertyChanged from every
 * setter, so bound views follow the changes. TrayNumber is fixed when the object is built.
 */
using System.ComponentModel;
using CalroVex.InstrumentSupport.TrayAndPans;

namespace CalroVex.InstrumentMercuryTypesSdt.Statuses
{
    /// <summary>
    /// Idle is the first member with value 0, so a new PreWeighPan's Status starts as Idle.
    /// </summary>
    public enum PreWeightState
    {
        Idle,
        InProgress,
        Complete,
        Stopped
    }

    /// <summary>
    /// One tray location's pan for pre-weighing.
    /// </summary>
    public interface IPreWeighPan : INotifyPropertyChanged
    {
        int TrayNumber { get; }
        bool IsSelected { get; set; }
        bool Available { get; set; }
        double MeasuredWeightMg { get; set; }
        PreWeightState Status { get; set; }
        MercurySensorLocation SensorPosition { get; set; }
    }

    public class PreWeighPan : IPreWeighPan
    {
        private bool _isSelected;
        private bool _available;
        private double _measuredWeightMg;
        private PreWeightState _status;
        private MercurySensorLocation _sensorPosition;

        /// <summary>
        /// The constructor writes the backing fields directly, so no PropertyChanged is raised.
        /// Status and SensorPosition keep their default values.
        /// </summary>
        public PreWeighPan(bool isSelected, bool available, double measuredWeightMg, int trayNumber)
        {
            _isSelected = isSelected;
            _available = available;
            _measuredWeightMg = measuredWeightMg;
            TrayNumber = trayNumber;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int TrayNumber { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            // The event is raised on every set, even when the value has not changed, so listeners
            // may see the same value twice.
            set { _isSelected = value; RaisePropertyChanged(nameof(IsSelected)); }
        }

        public bool Available
        {
            get { return _available; }
            set { _available = value; RaisePropertyChanged(nameof(Available)); }
        }

        public double MeasuredWeightMg
        {
            get { return _measuredWeightMg; }
            set { _measuredWeightMg = value; RaisePropertyChanged(nameof(MeasuredWeightMg)); }
        }

        public PreWeightState Status
        {
            get { return _status; }
            set { _status = value; RaisePropertyChanged(nameof(Status)); }
        }

        public MercurySensorLocation SensorPosition
        {
            get { return _sensorPosition; }
            set { _sensorPosition = value; RaisePropertyChanged(nameof(SensorPosition)); }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional skips the call when nobody has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
