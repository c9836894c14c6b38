using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Grinder.Exif
{
    /// <summary>
    /// The supported EXIF tags found in one picture, keyed by field name, each with its value.
    /// </summary>
    internal sealed class ExifTags : Dictionary<string, ExifTag>
    {
        #region EXIF types

        /// <summary>
        /// These are the EXIF type codes carried in PropertyItem.Type.
        /// </summary>
        private const short Ascii = 2;
        private const short Short = 3;
        private const short Long = 4;
        private const short URationalType = 5;
        private const short RationalType = 10;

        #endregion

        #region Constructors

        /// <summary>
        /// Only items whose id is in SupportedTags and whose type ReadValue can read are kept,
        /// keyed by field name.
        /// </summary>
        public ExifTags(string fileName)
        {
            // Disposing the image releases the picture file, which is renamed or moved afterwards.
            using (Image image = Image.FromFile(fileName))
            {
                foreach (PropertyItem item in image.PropertyItems)
                {
                    ExifTag supported = SupportedTags.Instance.FirstOrDefault(t => t.Id == item.Id);
                    object value = supported == null ? null : ReadValue(supported, item);
                    if (value != null)
                    {
                        // The indexer is used, so a repeated id overwrites the earlier value
                        // instead of throwing as Add would.
                        this[supported.FieldName] = new ExifTag(supported.Id, supported.FieldName,
                                                                supported.Description) { Value = value };
                    }
                }
            }
        }

        #endregion

        #region Properties

        public static IEnumerable<string> SupportedTagNames
        {
            get { return SupportedTags.Instance.Select(t => t.FieldName); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gives null for a type that none of the supported tags has.
        /// </summary>
        private static object ReadValue(ExifTag tag, PropertyItem item)
        {
            switch (item.Type)
            {
                case Ascii:
                    // EXIF text ends with NUL bytes, which are trimmed so they never reach a file
                    // name.
                    string text = Encoding.ASCII.GetString(item.Value).TrimEnd('\0');
                    DateTime date;
                    // Only DateTimeOriginal becomes a DateTime, e.g. "2024:05:17 10:00:00"; a
                    // value that fails to parse stays as text.
                    if (tag.FieldName == "DateTimeOriginal" &&
                        DateTime.TryParseExact(text, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture,
                                               DateTimeStyles.None, out date))
                    {
                        return date;
                    }
                    return text;
                case Short:
                    // Only the first value of a multi-valued item is read.
                    return BitConverter.ToUInt16(item.Value, 0);
                case Long:
                    return BitConverter.ToUInt32(item.Value, 0);
                case URationalType:
                    // GPS rationals are read as coordinates so tokens like [gpslatitude:D] can
                    // pick out degrees, minutes and seconds.
                    if (tag.FieldName.StartsWith("GPS"))
                    {
                        return new GPSCoordinate(item.Value);
                    }
                    return new URational(item.Value);
                case RationalType:
                    return new Rational(item.Value);
            }
            // Byte or undefined types end here, and the item is skipped.
            return null;
        }

        #endregion
    }
}
