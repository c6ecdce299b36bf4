using System;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// The program's own error. Its Message is a resource key that the message boxes translate.
    /// </summary>
    public class AppException : Exception
    {
        public AppException(string key) : base(key)
        {
        }

        public AppException(string key, Exception inner) : base(key, inner)
        {
        }
    }

    /// <summary>A key file, server answer or other document that cannot be read.</summary>
    public class AppParseException : AppException
    {
        public AppParseException(string key) : base(key) { }
        public AppParseException(string key, Exception inner) : base(key, inner) { }
    }

    /// <summary>A certificate that cannot be written as XML.</summary>
    public class AppXMLBuiderException : AppException
    {
        public AppXMLBuiderException(string key) : base(key) { }
        public AppXMLBuiderException(string key, Exception inner) : base(key, inner) { }
    }

    /// <summary>Data refused by a validation rule.</summary>
    public class AppValidateException : AppException
    {
        public AppValidateException(string key) : base(key) { }
        public AppValidateException(string key, Exception inner) : base(key, inner) { }
    }

    /// <summary>Data that passes, with a warning the user should see.</summary>
    public class AppValidateWarningException : AppValidateException
    {
        public AppValidateWarningException(string key) : base(key) { }
        public AppValidateWarningException(string key, Exception inner) : base(key, inner) { }
    }
}
