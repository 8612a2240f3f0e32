using AutoMapper;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Helper;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils
{
    /// <summary>
    /// Converts interface-typed inputs into concrete model classes for SsjFileWriter and Wave. Each
    /// method returns null for null input and returns the input itself when it already is the
    /// concrete type; otherwise it builds a new object with the shared AutoMapper mapper. Validate
    /// also runs RangeValidator.Validate on the result, which sets out-of-range properties to null
    /// in place.
    /// </summary>
    public static class MapAndValidate
    {
        public static TOutput Validate<TInput, TOutput>(TInput input) where TOutput : RangeValidator, TInput, new()
        {
            if (input == null)
            {
                return default;
            }

            if (input is TOutput concrete)
            {
                // A concrete input is validated in place, so the caller's own object loses its
                // failing values.
                concrete.Validate(new ValidationContext(typeof(TInput)));

                return concrete;
            }

            // The mapped copy is a new object, so validation changes only the copy and not the
            // caller's input.
            var outputModel = AutoMapperHelper.Instance.Mapper.Map<TOutput>(input);

            outputModel.Validate(new ValidationContext(typeof(TInput)));

            return outputModel;
        }

        public static TOutput Map<TInput, TOutput>(TInput input) where TOutput : class, TInput, new()
        {
            if (input == null)
            {
                return default;
            }

            if (input is TOutput concrete)
            {
                return concrete;
            }

            return AutoMapperHelper.Instance.Mapper.Map<TOutput>(input);
        }

        public static List<TOutput> MapList<TInput, TOutput> (List<TInput> input)
            where TOutput : class , TInput, new()
        {
            if (input == null)
            {
                return default;
            }

            // Only a list whose runtime type is List<TOutput> is reused; a List<TInput> holding
            // concrete items is still mapped into a new list.
            if (input is List<TOutput> concrete)
            {
                return concrete;
            }

            return AutoMapperHelper.Instance.Mapper.Map<List<TOutput>>(input);
        }
    }
}
