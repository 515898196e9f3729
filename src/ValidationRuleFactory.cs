using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Framework.Extensions;

namespace JalvaDor
{
    /// <summary>
    /// Defines a set of common validation rules to be applied to an indicator
    /// parameter's value.
    /// </summary>
    public partial class ValidationRuleFactory
    {
        private const string COMPARISON_METHOD_NAME = "Equals";

        private static ValidationCallback s_SpreadValidation;

        /// <summary>
        /// Creates a parameter equality validation rule.
        /// </summary>
        /// <param name="itemValue">The value to which the parameter will be compared.</param>
        /// <returns>A new <see cref="ValidationCallback"/> delegate.</returns>
        public static ValidationCallback Equality(object itemValue)
        {
            return CompareEquality(itemValue);
        }

        /// <summary>
        /// Creates a parameter difference validation rule.
        /// </summary>
        /// <param name="itemValue">The value to which the parameter will be compared.</param>
        /// <returns>A new <see cref="ValidationCallback"/> delegate.</returns>
        public static ValidationCallback Difference(object itemValue)
        {
            // A difference rule is an equality comparison with its result inverted.
            return CompareEquality(itemValue, false);
        }

        /// <summary>
        /// Creates a validation rule that always return the boolean <paramref name="value"/>
        /// supplied.
        /// </summary>
        /// <param name="value">The boolean value to return.</param>
        /// <returns>A new <see cref="ValidationCallback"/> delegate.</returns>
        public static ValidationCallback SetBoolean(bool value)
        {
            // The config and parameter are ignored, so the rule gives the same result for every
            // value.
            return (x, y) => value;
        }

        /// <summary>
        /// Creates a list validation rule that constrains the parameters valid item values
        /// to the enumerable collection of <paramref name="validValues"/> supplied.
        /// </summary>
        /// <typeparam name="T">The enumerates types of the enumerable collection.</typeparam>
        /// <param name="validValues">The enumerable collection that defines the valid values
        /// for each item in the list.</param>
        /// <returns>A new <see cref="EnumValidationMakerCallback"/> delegate.</returns>
        public static EnumValidationMakerCallback EnumList<T>(IEnumerable<T> validValues)
        {
            // Each item is boxed to object. An empty collection or non-enum items make the result
            // null.
            return EnumList(validValues.Select(item => (object)item).ToArray());
        }

        /// <summary>
        /// Creates a list validation rule that constrains the parameters valid item values
        /// the enum values of 'Yes' and 'No'
        /// </summary>
        /// <returns>A new <see cref="EnumValidationMakerCallback"/> delegate.</returns>
        public static EnumValidationMakerCallback CreateYesNoEnumList()
        {
            return EnumList(new object[] {YesNoOption.Yes, YesNoOption.No});
        }

        /// <summary>
        /// Creates a list validation rule that constrains the parameters valid item values
        /// to the enum type <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The enum type to constrain to.</typeparam>
        /// <returns>A new <see cref="EnumValidationMakerCallback"/> delegate.</returns>
        public static EnumValidationMakerCallback EnumList<T>()
        {
            // T must be an enum type, because GetEnumValues is only valid on enums.
            return EnumList(typeof(T).GetEnumValues().Cast<T>().Select(item => (object)item).ToArray());
        }

        /// <summary>
        /// Creates a list validation rule that constrains the parameters valid item values
        /// to the array of <paramref name="validValues"/> supplied.
        /// </summary>
        /// <param name="validValues">The array that defines the valid values for
        /// each item in the list.</param>
        /// <returns>A new <see cref="EnumValidationMakerCallback"/> delegate.</returns>
        public static EnumValidationMakerCallback EnumList(params object[] validValues)
        {
            // A null or empty array produces no rule at all, rather than a rule that rejects every
            // value.
            if ((validValues == null) || (validValues.Length == 0))
            {
                return null;
            }

            // The array is copied, so later changes to the caller's array do not alter the rule.
            var list = new List<object>(validValues);

            if (!ValidateEnumList(list))
            {
                return null;
            }

            // The maker ignores the config and parameter. Every callback it creates returns the
            // same list instance.
            return (config, parameter) => (() => list);
        }

        /// <summary>
        /// Creates a list validation rule that constrains the parameters valid item values
        /// to the array of <paramref name="validValues"/> supplied.
        /// </summary>
        /// <param name="validValues">The array that defines the valid values for
        /// each item in the list.</param>
        /// <returns>A new <see cref="EnumValidationCallback"/> delegate.</returns>
        public static EnumValidationCallback EnumListFiltered(params object[] validValues)
        {
            if ((validValues == null) || (validValues.Length == 0))
            {
                return null;
            }

            var list = new List<object>(validValues);

            if (!ValidateEnumList(list))
            {
                return null;
            }

            // Every call of this callback returns the same list instance.
            return (() => list);
        }

        /// <summary>
        /// Creates a list validation rule that constrains the parameters valid item values
        /// based on the values of other keyed parameters specified by the key-value pairs of
        /// <paramref name="rulesArray"/> supplied.
        /// </summary>
        /// <param name="rulesArray">A multidimensional array that defines the parameter key and
        /// associated list values for each item in the parameters list.</param>
        /// <returns>A new <see cref="EnumValidationMakerCallback"/> delegate.</returns>
        public static EnumValidationMakerCallback EnumKeyRules(object[,] rulesArray)
        {
            var rules = ParseRulesList(rulesArray);
            if (rules == null)
            {
                return null;
            }

            // The rules table is parsed once here. The lookup by the parameter's current value
            // happens each time the maker is called.
            return (config, parameter) => EnumKeyRulesFiltered(rules, config, parameter);
        }

        /// <summary>
        /// Creates a list validation rule that constrains the parameters valid item values
        /// based on the values of a unknown parameter determined by the
        /// <paramref name="itemValidator"/> applied max valid values determined by the
        /// key-value pairs specified by the <paramref name="rulesArray"/> array supplied.
        /// </summary>
        /// <param name="itemValidator">The validation callback that determines which parameter
        /// is the valid item when multiple key-value pairs apply.</param>
        /// <param name="rulesArray">A multidimensional array that defines the parameter key and
        /// associated list values for each item in the parameters list.</param>
        /// <returns>A new <see cref="EnumValidationMakerCallback"/> delegate.</returns>
        public static EnumValidationMakerCallback EnumDynamicRules(
            ItemValidationCallback itemValidator,
            object[,] rulesArray)
        {
            if (itemValidator == null)
            {
                return null;
            }

            var rules = ParseRulesList(rulesArray);
            if (rules == null)
            {
                return null;
            }

            // The validator is checked before the table is parsed, so a null validator returns
            // null without looking at the rules.
            return (config, parameter) => EnumDynamicRulesFiltered(rules, itemValidator, config, parameter);
        }

        /// <summary>
        /// Creates a validation rule that constraints a parameters string length
        /// to the <paramref name="minLength"/> and <paramref name="maxLength"/>
        /// values of the inclusive range supplied.
        /// </summary>
        /// <param name="minLength">The minimum valid length of the item.</param>
        /// <param name="maxLength">The maximum valid length of the item; will be
        /// infinite if negative.</param>
        /// <returns>A new <see cref="ValidationCallback"/> delegate.</returns>
        public static ValidationCallback StringLengthConstraint(int minLength, int maxLength = -1)
        {
            return (config, parameter) =>
            {
                var item = config[parameter];

                // A zero or negative maxLength means there is no upper limit. For example, a
                // maxLength of 0 accepts a text of any length.
                if (maxLength > 0)
                {
                    if (item.ToString().Length > maxLength)
                    {
                        return false;
                    }
                }

                // The value is measured through its ToString text. With minLength 3, "ab" fails
                // and "abc" passes.
                return (item.ToString().Length >= minLength);
            };
        }

        /// <summary>
        /// Creates a validation rule that constraints a parameters to a list of
        /// <paramref name="parametersMaxValue"/> max values to the inclusive range supplied.
        /// </summary>
        /// <param name="parametersMaxValue">The list of parameters to validate that have lesser
        /// values.</param>
        /// <returns>A new <see cref="ValidationCallback"/> delegate.</returns>
        public static ValidationCallback DoubleMaxValueConstraint(List<ParameterType> parametersMaxValue)
        {
            return (config, parameter) => SatisfiesMaxValueConstraint(config, parameter, parametersMaxValue);
        }

        /// <summary>
        /// Creates a validation rule that constrains a parameters spread factor string value.
        /// </summary>
        /// <returns>A new <see cref="ValidationCallback"/> delegate.</returns>
        public static ValidationCallback ValidateSpreadFactor()
        {
            // The delegate is built once and kept in a static field. Every later call returns that
            // same instance.
            return s_SpreadValidation ?? (s_SpreadValidation = ValidateSpreadFactorImpl);
        }

        /// <summary>
        /// Creates a required value validation rule.
        /// </summary>
        /// <param name="errorMessage">An optional error message to be applied if the
        /// parameter value is invalid.</param>
        /// <returns>A new <see cref="ValidationCallback"/> delegate.</returns>
        public static ValidationCallback RequiredFieldConstraint(string errorMessage = "")
        {
            return (config, parameter) =>
            {
                // Convert.ToString turns null into an empty string, so a null value counts as
                // missing.
                var configValue = Convert.ToString(config[parameter]);

                if (!string.IsNullOrEmpty(configValue))
                {
                    return true;
                }

                // A caller-supplied message takes precedence over the default culture message.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    config.ErrorMessage = errorMessage;
                    return false;
                }

                // The default message names the parameter through its culture text.
                config.ErrorMessage = string.Format(CultureResource.REQUIRED_FIELD_VALIDATION_MESSAGE,
                                                parameter.ParameterType.ToStringCulture());
                return false;
            };
        }

        /// <summary>
        /// Constrains a parameters spread factor string value.
        /// </summary>
        /// <param name="config">The parameter configuration.</param>
        /// <param name="parameter">The parameter to analyze</param>
        /// <returns><c>true</c> if the parameter is valid; otherwise false.</returns>
        private static bool ValidateSpreadFactorImpl(IndicatorConfig config, IndicatorParameter parameter)
        {
            // A null value fails before ToString is reached.
            if (config[parameter] == null)
            {
                return false;
            }

            double tmp;
            var ret = FormulaFactory.RegExTryParse(config[parameter].ToString(), out tmp);

            if (ret)
            {
                // The factor check runs only when the text parsed as a number.
                ret = FormulaFactory.IsFactorValid(tmp, 4);
            }

            return ret;
        }

        /// <summary>
        /// Compares a parameter with a <paramref name="itemValue"/> value.
        /// </summary>
        /// <param name="itemValue">The parameter item or array of items to valiate against.</param>
        /// <param name="isEquality">if set to <c>true</c> will return true only if the parameter
        /// matches at least one of the items provided; if set to <c>false</c> will return true
        /// only if the parameter matches none of them.</param>
        /// <returns><c>true</c> if the parameter is valid; otherwise false.</returns>
        private static ValidationCallback CompareEquality(object itemValue, bool isEquality = true)
        {
            return (config, parameter) =>
            {
                // A single value is wrapped in an array so one item and an array of items take the
                // same path. For example, Equality(new object[] { A, B }) passes when the value
                // matches A or B.
                var items = (itemValue as object[]) ?? new[] { itemValue };

                var ret = false;

                foreach (var item in items)
                {
                    // The comparison method is looked up by name on each item's runtime type. If
                    // any item lacks it, the rule returns false at once, for both Equality and
                    // Difference.
                    var method = item.GetType().GetMethod(COMPARISON_METHOD_NAME);
                    if (method == null)
                    {
                        return false;
                    }

                    // The method receives the parameter's current value from the config, and its
                    // result must be a bool.
                    var isMatch = (bool)method.Invoke(item, new object[] { config[parameter] });

                    // A match only counts when the parameter's visibility callback also holds for
                    // its root parameter. The visibility check runs only when both the root
                    // parameter and the callback are set.
                    if (isMatch && (parameter.RootParam != null) && (parameter.IsVisible != null))
                    {
                        isMatch = parameter.IsVisible(config, parameter.RootParam);
                    }

                    // Results are OR-ed, so one matching item is enough for ret to become true.
                    ret |= isMatch;
                }

                // For a difference rule the combined result is inverted, so it passes only when no
                // item matched.
                if (!isEquality)
                {
                    return !ret;
                }

                return ret;
            };
        }

        /// <summary>
        /// Validates an enum list to ensure it is non-empty and contains enum items of the
        /// same type.
        /// </summary>
        /// <param name="list">The list to validate.</param>
        /// <returns><c>true</c> if the list is valid for a parameter; otherwise false.</returns>
        private static bool ValidateEnumList(IList<object> list)
        {          
            if ((list == null) || (list.Count == 0))
            {
                return false;
            }

            // Every item must be an enum value.
            if (list.Where(item => !item.GetType().IsEnum).Count() > 0)
            {
                return false;
            }

            var itemType = list[0].GetType();
            // All items must share the runtime type of the first. Mixing values of two enum types
            // rejects the list.
            if (list.Where(item => item.GetType() != itemType).Count() > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses the rules array and builds a dictionary from the key-value pairs supplied.
        /// </summary>
        /// <param name="rulesArray">The rules array to parse.</param>
        /// <returns>The dictionary built from the rows of <paramref name="rulesArray"/> supplied.</returns>
        private static IDictionary<object, IList<object>> ParseRulesList(object[,] rulesArray)
        {
            // The table needs at least one row and exactly two columns: the key first, then the
            // array of allowed values.
            if ((rulesArray.GetLength(0) == 0) || (rulesArray.GetLength(1) != 2))
            { 
                return null;
            }

            var rules = new Dictionary<object, IList<object>>();

            for (var i = 0; i < rulesArray.GetLength(0); i++)
            {
                var key = rulesArray[i, 0];
                var values = rulesArray[i, 1];

                List<object> list = null;

                // A single row whose value is null or not an array rejects the whole table.
                if ((values == null) || !values.GetType().IsArray)
                {
                    return null;
                }

                list = new List<object>((values as object[]));
                // Each row's values must pass the same enum checks as a plain list. One bad row
                // makes the whole table null.
                if (!ValidateEnumList(list))
                {
                    return null;
                }

                // A duplicate key replaces the earlier row's list.
                rules[key] = list;
            }

            return rules;
        }

        /// <summary>
        /// Gets filtered list for using key-value rules.
        /// </summary>
        /// <param name="rules">The key-value pairs for the list.</param>
        /// <param name="config">The parameter configuration.</param>
        /// <param name="parameter">The parameter to analyze</param>
        /// <returns>A new <see cref="EnumValidationCallback"/> delegate.</returns>
        private static EnumValidationCallback EnumKeyRulesFiltered(
            IDictionary<object, IList<object>> rules,
            IndicatorConfig config,
            IndicatorParameter parameter)
        {
            IList<object> list = null;
            // When the current value is not one of the keys, list stays null and the returned
            // callback yields null.
            rules.TryGetValue(config[parameter], out list);

            // The cast holds because ParseRulesList only ever stores List<object> instances.
            return (() => (List<object>)list);
        }

        /// <summary>
        /// Gets filtered list for using dynamic key-value rules.
        /// </summary>
        /// <param name="rules">The key-value pairs for the list.</param>
        /// <param name="itemValidator">The validation callback that determines which parameter
        /// is the valid item when multiple key-value pairs apply..</param>
        /// <param name="config">The parameter configuration.</param>
        /// <param name="parameter">The parameter to analyze</param>
        /// <returns>A new <see cref="EnumValidationCallback"/> delegate.</returns>
        private static EnumValidationCallback EnumDynamicRulesFiltered(
            IDictionary<object, IList<object>> rules,
            ItemValidationCallback itemValidator,
            IndicatorConfig config,
            IndicatorParameter parameter)
        {
            IList<object> list = null;
            // The first key the validator accepts decides the list, and later keys are not
            // examined. If no key is accepted, the callback yields null.
            foreach (var kvp in rules)
            {
                if (!itemValidator(config, parameter, kvp.Key))
                {
                    continue;
                }

                list = kvp.Value;
                break;
            }

            return (() => (List<object>)list);
        }

        /// <summary>
        /// Determines whether the max constraints are satisfied.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="parametersMaxValue">The lesser parameters.</param>
        /// <returns>
        ///   <c>true</c> if the specified configuration satisfies the max
        /// constraint; otherwise, <c>false</c>.
        /// </returns>
        private static bool SatisfiesMaxValueConstraint(
            IndicatorConfig config,
            IndicatorParameter parameter,
            List<ParameterType> parametersMaxValue)
        {
            // With no other parameters to compare against, the rule passes.
            if ((parametersMaxValue == null) || (parametersMaxValue.Count == 0))
            {
                return true;
            }

            // The parameter's value and every listed value are compared as doubles.
            double maxValue = Parse.ToDouble(config[parameter]);

            foreach (var item in parametersMaxValue)
            {
                var param = Parse.ToDouble(config[item]);

                // The value must not exceed any listed parameter, and equal values pass. For
                // example, 20 against 14 fails with a message naming both parameters. Checking
                // stops at the first failure.
                if (maxValue > param)
                {
                    var lesserParam = config.GetParameter(item);
                    config.ErrorMessage = string.Format(CultureResource.MGS_ERR_MAX_VAL,
                        parameter.Name, lesserParam.Name);
                    return false;
                }
            }

            return true;
        }
    }
}
