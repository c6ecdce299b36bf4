/*
 * Collects distinct error messages together with separate warning and error flags. Both flags
 * start false unless the two-argument constructor sets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTor.Carnet.util
{
    public class ValidationResult
    {
        public Boolean Result { get { return IsWarning && IsError; } }

        private IList<string> _errors = new List<string>();

        public IList<string> Errors { get { return _errors; } set { _errors = value; } }

        public Boolean IsWarning { get; set; }
        public Boolean IsError { get; set; }
        
        public ValidationResult()
        {
            IsWarning = false;
            IsError = false;
        }

        public ValidationResult(Boolean error, Boolean warning)
        {
            IsWarning = warning;
            IsError = error;
        }

        public void AddError(string error)
        {
            // Null and empty messages are dropped, so Errors never holds them.
            if (String.IsNullOrEmpty(error)) 
                return;

            // The duplicate check compares upper-cased text, so "Bad date" is not added when "BAD
            // DATE" is already present. The first spelling is the one kept.
            if (Errors.Count(x => x.ToUpper().Equals(error.ToUpper())) == 0)
            {
                Errors.Add(error);
            }
        }
    }
}
