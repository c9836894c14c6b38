using System;

namespace Grinder.Exif
{
    internal sealed class URational
    {
        private readonly UInt32 _num;
        private readonly UInt32 _denom;

        public URational(byte[] bytes)
        {
            byte[] n = new byte[4];
            byte[] denom = new byte[4];

            // Copy bytes into separate arrays for NUM and DENOM parts
            Array.Copy(bytes, 0, n, 0, 4);
            Array.Copy(bytes, 4, denom, 0, 4);

            // Same layout as Rational but unsigned, so raw values up to 4294967295 are read
            // without a sign.
            _num = BitConverter.ToUInt32(n, 0);
            _denom = BitConverter.ToUInt32(denom, 0);
        }

        /// <summary>
        /// Convert data to double
        /// </summary>
        public double ToDouble()
        {
            // Rounded to two decimals, so 2/3 gives 0.67. A zero denominator gives infinity or
            // NaN, since the division is in double.
            return Math.Round(Convert.ToDouble(_num) / Convert.ToDouble(_denom), 2);
        }

        /// <summary>
        /// Return string representation
        /// </summary>
        public override string ToString()
        {
            return ToString("/");
        }

        /// <summary>
        /// Return string representation
        /// </summary>
        public string ToString(string separator)
        {
            return _num + separator + _denom;
        }
    }
}
