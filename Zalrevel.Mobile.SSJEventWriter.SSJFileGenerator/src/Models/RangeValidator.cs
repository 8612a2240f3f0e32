/*
 * Base class whose Validate checks every public property of the runtime type against its
 * data-annotation attributes, sets each failing property to null, prints each error to the console
 * and returns the errors. MapAndValidate.Validate calls it after mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models
{
    public class RangeValidator : IValidatableObject
    {
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var validationResults = new List<ValidationResult>();
            foreach (var propertyInfo in GetType().GetProperties())
            {
                // The passed-in context is not used; each property gets a fresh context naming it,
                // and all errors collect in one list.
                if (!Validator.TryValidateProperty(propertyInfo.GetValue(this), new ValidationContext(this, null, null)
                {
                    MemberName = propertyInfo.Name
                }, validationResults))
                {
                    // A failing value is cleared rather than rejected, so validation never throws
                    // for a range error; the object keeps its other values.
                    propertyInfo.SetValue(this, null);
                }
            }
            foreach (var validationResult in validationResults)
            {
                Console.WriteLine(validationResult.ErrorMessage);
            }
            return validationResults;
        }
    }
}
