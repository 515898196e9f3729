using System;
using System.Collections.Generic;

namespace JalvaDor.Templates
{
    /// <summary>
    /// Class for Utilities Operations on Templates
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Replace key that must be replaced in the text
        /// </summary>
        private const string ReplaceKeyTo = "_";

        /// <summary>
        /// Replace key to be replaced for operation 'ReplaceKeyTo'
        /// </summary>
        private const string ReplaceKeyFrom = " + ";

        /// <summary>
        /// InvalidKey List
        /// </summary>
        private static List<char> _invalidKeys;

        /// <summary>
        /// Gets the invalid keys.
        /// </summary>
        /// <value>The invalid keys.</value>
        public static List<char> InvalidKeys
        {
            get
            {
                // Built lazily on first access with no locking; the list is public and mutable, so
                // callers can change which characters are rejected.
                if (_invalidKeys == null)
                {
                    _invalidKeys = new List<char>();
                    _invalidKeys.Add('\\');
                    _invalidKeys.Add('/');
                    _invalidKeys.Add(':');
                    _invalidKeys.Add('*');
                    _invalidKeys.Add('"');
                    _invalidKeys.Add('<');
                    _invalidKeys.Add('>');
                    _invalidKeys.Add('|');
                }

                return _invalidKeys;
            }
        }

        /// <summary>
        /// Check if the text contains special characters
        /// </summary>
        /// <param name="value">Value that will be verified</param>
        /// <param name="controlTemplateText">Text in ControlTemplate</param>
        /// <param name="allText">Valor completo com caracteres especiais.</param>
        /// <returns>
        ///   <c>true</c> if the value is valid, otherwise <c>false</c>.
        /// </returns>
        public static bool IsValidValue(string value, string controlTemplateText, bool allText)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            var restoredChars = value.ToCharArray();

            // Entered when the new text is 32 or longer, or when the control already holds 32 or
            // more characters.
            if (restoredChars.Length < 1 || restoredChars.Length >= 32 || controlTemplateText.Length >= 32)
            {
                // While typing (allText false) any length trip blocks input, so typed names stop
                // at 31 characters.
                if (!allText)
                    return false;

                if (restoredChars.Length < 1)
                    return false;

                // For a full check exactly 32 characters is still allowed; only 33 or more fails,
                // e.g. a 32-character name passes here.
                if (restoredChars.Length > 32)
                    return false;
            }

            var fullRead = true;
            for (int i = 0; i < restoredChars.Length; i++)
            {
                var readChar = restoredChars[i];

                // One forbidden character makes the whole value invalid, e.g. "a/b" returns false.
                if (InvalidKeys.Contains(readChar))
                {
                    fullRead = false;
                    break;
                }
            }

            return fullRead;
        }

        /// <summary>
        /// Abrevia o nome do template
        /// </summary>
        /// <param name="value">Value to format</param>
        /// <returns>Nome do template</returns>
        public static string ApplyFormat(string value)
        {
            if (value == null)
                return value;

            var restoredChars = value.ToCharArray();

            // Names of 16 characters or fewer are returned unchanged.
            if (restoredChars.Length <= 16)
                return value;

            // Longer names keep the first 15 characters plus " + ...", so a 20-character name
            // becomes 21 characters.
            return value.Substring(0, 15) + " + ...";
        }

        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        /// <param name="shortCutEnum">The short cut enum.</param>
        /// <returns></returns>
        public static string GetCommandNameFormatted(Template.ShortCutEnum shortCutEnum)
        {
            if (shortCutEnum == Template.ShortCutEnum.None)
                return string.Empty;

            // Underscores in the enum name become " + ", e.g. a member named Ctrl_S would read
            // "Ctrl + S".
            return string.Concat(new[] { shortCutEnum.ToString().Replace(ReplaceKeyTo, ReplaceKeyFrom) });

        }
    }
}
