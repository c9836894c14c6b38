using System.Collections.ObjectModel;

namespace Grinder.Exif
{
    /// <summary>
    /// The EXIF tags that the JPEG plugin offers; the lower-cased field name is the token.
    /// </summary>
    internal sealed class SupportedTags : Collection<ExifTag>
    {
        /// <summary>
        /// One shared list; the private constructor allows no other instance.
        /// </summary>
        public static readonly SupportedTags Instance = new SupportedTags();

        private SupportedTags()
        {
            Add(new ExifTag(0x010F, "Make", "Camera maker"));
            Add(new ExifTag(0x0110, "Model", "Camera model"));
            Add(new ExifTag(0x9003, "DateTimeOriginal", "Date taken"));
            Add(new ExifTag(0x829A, "ExposureTime", "Exposure time"));
            Add(new ExifTag(0x829D, "FNumber", "F-number"));
            Add(new ExifTag(0x8827, "ISOSpeedRatings", "ISO speed"));
            Add(new ExifTag(0x920A, "FocalLength", "Focal length"));
            // GPS ids are small numbers from the GPS directory; ReadValue relies on the "GPS" name
            // prefix to read them as coordinates.
            Add(new ExifTag(0x0002, "GPSLatitude", "GPS latitude"));
            Add(new ExifTag(0x0004, "GPSLongitude", "GPS longitude"));
        }
    }
}
