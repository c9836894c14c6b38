using System;

namespace Grinder.Exif
{
    internal sealed class GPSCoordinate
    {
        #region Properties

        public double Degrees { get { return _degrees.ToDouble(); } }
        public double Minutes { get { return _minutes.ToDouble(); } }
        public double Seconds { get { return _seconds.ToDouble(); } }

        #endregion

        #region Constructors

        /// <summary>
        /// bytes must hold at least 24 bytes, or Array.Copy throws; each 8-byte slice is a 4-byte
        /// numerator followed by a 4-byte denominator.
        /// </summary>
        public GPSCoordinate(byte[] bytes)
        {
            byte[] degrees = new byte[8];
            byte[] minutes = new byte[8];
            byte[] seconds = new byte[8];

            // Copy bytes into separate arrays for DEGREES, MINUTES and SECONDS
            Array.Copy(bytes, 0, degrees, 0, 8);
            Array.Copy(bytes, 8, minutes, 0, 8);
            Array.Copy(bytes, 16, seconds, 0, 8);

            _degrees = new Rational(degrees);
            _minutes = new Rational(minutes);
            _seconds = new Rational(seconds);
        }

        #endregion

        #region Private fields

        private readonly Rational _degrees;
        private readonly Rational _minutes;
        private readonly Rational _seconds;

        #endregion

        #region Public methods

        public TimeSpan ToTimeSpan()
        {
            // Degrees fill the hours slot and each cast truncates, so degrees 48, minutes 51.5 and
            // seconds 24.12 give 48:51:24, which is 2 days 00:51:24.
            return new TimeSpan((int)Degrees, (int)Minutes, (int)Seconds);
        }

        public override string ToString()
        {
            return Degrees + "° " + Minutes + "' " + Seconds + "\"";
        }

        public string ToString(string separator)
        {
            // No unit marks are added, so a separator of ":" with the values above gives
            // "48:51.5:24.12".
            return Degrees + separator + Minutes + separator + Seconds;
        }

        #endregion
    }
}
