using System;

namespace Grinder.Exif
{
    internal sealed class GPSCoordinate
    {
        #region Properties

        public double Hours { get { return _hours.ToDouble(); } }
        public double Minutes { get { return _minutes.ToDouble(); } }
        public double Seconds { get { return _seconds.ToDouble(); } }

        #endregion

        #region Constructors

        public GPSCoordinate(byte[] bytes)
        {
            byte[] hours = new byte[8];
            byte[] minutes = new byte[8];
            byte[] seconds = new byte[8];

            // Copy bytes into separate arrays for HOURS, MINUTES and SECONDS
            Array.Copy(bytes, 0, hours, 0, 8);
            Array.Copy(bytes, 8, minutes, 0, 8);
            Array.Copy(bytes, 16, seconds, 0, 8);

            _hours = new Rational(hours);
            _minutes = new Rational(minutes);
            _seconds = new Rational(seconds);
        }

        #endregion

        #region Private fields

        private readonly Rational _hours;
        private readonly Rational _minutes;
        private readonly Rational _seconds;

        #endregion

        #region Public methods

        public TimeSpan ToTimeSpan()
        {
            return new TimeSpan((int)Hours, (int)Minutes, (int)Seconds);
        }

        public override string ToString()
        {
            return Hours + "° " + Minutes + "' " + Seconds + "\"";
        }

        public string ToString(string separator)
        {
            return Hours + separator + Minutes + separator + Seconds;
        }

        #endregion
    }
}
