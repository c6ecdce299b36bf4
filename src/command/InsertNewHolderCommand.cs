/*
 * Checks a copy of a holder and, if it passes and no holder with the same title exists, stores it
 * as a new entry. Every path through Execute ends in a throw, so the caller learns the outcome
 * from the exception's type and key.
 */
using System.Collections.Generic;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.exception;
using JalvaTor.Framework.exception;

namespace JalvaTor.Carnet.command
{
    /// <summary>
    /// Adds the certificate's holder to the holder reference list as a new entry of its own. The
    /// outcome comes as an exception: AppValidateWarningException with the holder's validation
    /// messages, or AppAddNewReferenceElement "reference_element_exists" / "reference_element_added".
    /// </summary>
    public class InsertNewHolderCommand
    {
        /// <summary>
        /// A physical owner is checked on its name parts and any other holder on its single title
        /// column; the address columns are checked for every holder.
        /// </summary>
        private static readonly string[] LegalColumns = { "HolderTitle" };
        private static readonly string[] PhysicalColumns = { "LastName", "FirstName", "SecondName" };
        private static readonly string[] AddressColumns = { "CountryCode", "ZipCode", "Region", "Town", "Address", "Phone", "Email", "WebSite" };

        private readonly Holder holder;

        public InsertNewHolderCommand(Holder holder)
        {
            this.holder = holder;
        }

        public void Execute()
        {
            // Working on a clone with Id 0 leaves the caller's holder unchanged and makes the
            // stored entry a separate record.
            Holder entry = (Holder)holder.Clone();
            entry.Id = 0;
            // The title is built before the duplicate check because that check compares titles.
            entry.SetTitle();

            List<string> errors = new List<string>();
            // The indexer gives a message for each column; only non-empty ones are collected, so a
            // fully valid holder yields none.
            foreach (string column in entry.HolderType == OwnerTypeEnum.PhysicalOwner ? PhysicalColumns : LegalColumns)
                AddError(errors, entry[column]);
            foreach (string column in AddressColumns)
                AddError(errors, entry[column]);
            if (errors.Count > 0)
                throw new AppValidateWarningException("message_warning", errors);

            if (HolderManager.Instance.IsElementByTitleExists(entry.Title))
                throw new AppAddNewReferenceElement("reference_element_exists");
            HolderManager.Instance.createModel(entry);
            // Success is reported by throwing as well, so the caller's code after Execute never
            // runs.
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        private static void AddError(List<string> errors, string error)
        {
            if (!string.IsNullOrEmpty(error))
                errors.Add(error);
        }
    }
}
