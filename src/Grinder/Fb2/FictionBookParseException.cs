/*
 * Signals an FB2 parse failure and can carry the path of the file that caused it. Message appends
 * that path after a colon. The serialization constructor and GetObjectData keep the path across
 * serialization under the key "File".
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

namespace Grinder.Fb2
{
    [Serializable]
    public sealed class FictionBookParseException : Exception
    {
        private readonly string _file;

        public string File { get { return _file; } }

        public override string Message
        {
            get
            {
                // With no path, Message is the base text alone; "No <description> tag found" with
                // file "a.fb2" gives "No <description> tag found: a.fb2".
                if (string.IsNullOrEmpty(_file))
                    return base.Message;

                StringBuilder sb = new StringBuilder(base.Message);
                sb.Append(": ");
                sb.Append(_file);

                return sb.ToString();
            }
        }

        public FictionBookParseException() { }

        public FictionBookParseException(string message)
            : base(message) { }

        public FictionBookParseException(string message, Exception innerException)
            : base(message, innerException) { }

        public FictionBookParseException(string message, string file)
            : this(message)
        {
            _file = file;
        }

        public FictionBookParseException(string message, string file, Exception innerException)
            : this(message, innerException)
        {
            _file = file;
        }

        /// <summary>
        /// Used by the serialization runtime; it reads the "File" entry that GetObjectData writes,
        /// so both must use the same key.
        /// </summary>
        private FictionBookParseException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            if (info != null)
                _file = info.GetString("File");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // The path is stored even when null, so deserialization always finds the "File" entry.
            if (info != null)
                info.AddValue("File", _file);
        }
    }
}
