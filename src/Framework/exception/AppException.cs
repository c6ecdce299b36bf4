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

    /// <summary>
    /// Data that passes, with a warning the user should see; or data refused with the list of its
    /// validation messages. Not an AppValidateException: callers catch the two apart.
    /// </summary>
    public class AppValidateWarningException : AppException
    {
        private readonly string[] validationErrors;

        public AppValidateWarningException(string key) : base(key) { }
        public AppValidateWarningException(string key, Exception inner) : base(key, inner) { }

        public AppValidateWarningException(string key, System.Collections.Generic.IEnumerable<string> validationErrors) : base(key)
        {
            this.validationErrors = System.Linq.Enumerable.ToArray(validationErrors);
        }

        /// <summary>The validation messages, one a line; the message itself when there are none.</summary>
        public string GetValidationErrorsString()
        {
            return validationErrors == null || validationErrors.Length == 0
                ? Message : string.Join(Environment.NewLine, validationErrors);
        }
    }
}
