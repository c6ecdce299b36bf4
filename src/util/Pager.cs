/*
 * Tracks a current page number and a per-page map of ValidationResult entries marking pages that
 * carry errors, warnings, or neither. Forward and Previous stop at page 1 and the total, while the
 * constructor and SetPageCurrent accept any value. The flag methods all share the ErrorPages
 * dictionary: adding merges into an existing entry, removing clears one flag or drops the entry,
 * and queries treat absent or null entries as unflagged.
 */
using System.Collections.Generic;

namespace JalvaTor.Carnet.util {
    public class Pager {
        /// <summary>
        /// Keyed by page number; values may be null, and every method below checks for that before
        /// touching a flag.
        /// </summary>
        public IDictionary<int, ValidationResult> ErrorPages { set; get; }   
        private int pageCurrent;
        private int pageTotal;

        public Pager(int page, int totalPages) {
            this.pageTotal = totalPages;
            this.pageCurrent = page;
            this.ErrorPages = new Dictionary<int, ValidationResult>();
        }

        public bool HasNext() {
            // For example, page 4 of 5 gives true and page 5 of 5 gives false.
            return this.pageCurrent < this.pageTotal;
        }

        public bool HasPrevious() {
            return this.pageCurrent > 1;
        }

        public void Reset() {
            this.pageCurrent = 1;
        }

        public void Forward() {
            // Clamped: on page 5 of 5 the call leaves the page at 5.
            if (this.pageCurrent < this.pageTotal) {
                this.pageCurrent++;
            }
        }

        public void Previous() {
            if (this.pageCurrent > 1) {
                this.pageCurrent--;
            }
        }

        public int GetPageCurrent() {
            return this.pageCurrent;
        }

        public void SetPageCurrent(int value) {
            // Not range-checked, unlike Forward and Previous.
            this.pageCurrent = value;
        }

        public int GetPageTotal() {
            return this.pageTotal;
        }

        public void FirstPage() {
            this.pageCurrent = 1;
        }

        public void LastPage() {
            this.pageCurrent = this.pageTotal;
        }

        public void AddErrorPage(int page) {
            // An existing entry keeps its warning flag and only gains the error flag; an entry
            // stored as null is left null.
            if (this.ErrorPages.ContainsKey(page)) {
                ValidationResult vr = this.ErrorPages[page];
                if (vr != null) {
                    vr.IsError = true;
                }
            }
            else {
                this.ErrorPages.Add(page, new ValidationResult(true, false));
            }
        }

        public void AddWarningPage(int page)
        {
            if (this.ErrorPages.ContainsKey(page))
            {
                ValidationResult vr = this.ErrorPages[page];
                if (vr != null)
                {
                    vr.IsWarning = true;
                }
            }
            else
            {
                this.ErrorPages.Add(page, new ValidationResult(false, true));
            }
        }

        public void RemoveErrorPage(int page) {
            if (this.ErrorPages.ContainsKey(page)) {
                ValidationResult vr = this.ErrorPages[page];
                // A page flagged both ways keeps its entry with only the error cleared; any other
                // existing entry, including warning-only or null ones, is removed outright.
                if (vr != null && vr.IsError)
                {
                    if (vr.IsWarning)
                    {
                        vr.IsError = false;
                    }
                    else
                    {
                        this.ErrorPages.Remove(page);
                    }
                }
                else
                {
                    this.ErrorPages.Remove(page);
                }
            }
        }

        public void DeleteErrorPage(int page)
        {
            // Drops the entry whatever its flags, so unlike RemoveErrorPage it also discards a
            // warning.
            if (this.ErrorPages.ContainsKey(page))
            {
                this.ErrorPages.Remove(page);
            }
        }

        public bool IsErrorPage(int page)
        {
            if (this.ErrorPages.ContainsKey(page))
            {
                ValidationResult vr = this.ErrorPages[page];
                if (vr != null)
                {
                    return vr.IsError;
                }
            }
            return false;
        }

        public bool IsWarningPage(int page)
        {
            if (this.ErrorPages.ContainsKey(page))
            {
                ValidationResult vr = this.ErrorPages[page];
                if (vr != null)
                {
                    return vr.IsWarning;
                }
            }
            return false;
        }

        public ValidationResult GetValue(int page) {
            // Returns null both for absent pages and for pages stored with a null value.
            if (this.ErrorPages.ContainsKey(page)) {
                return this.ErrorPages[page];
            }
            return null;
        }

        public void SetValue(int page) {
            ValidationResult vr;
            // vr stays null when the page is absent, so both the missing and the null-valued cases
            // reach the else branch.
            this.ErrorPages.TryGetValue(page, out vr);
            if (vr != null) {
                vr.IsWarning = false;
                vr.IsError = false;
            }
            else {
                // Indexer assignment rather than Add, because a key stored with a null value is
                // already present and Add would throw for it.
                this.ErrorPages[page] = new ValidationResult();
            }
        }        
    }
}
