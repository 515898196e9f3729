namespace JalvaDor.UserSettings.Defaults
{
    /// <summary>
    /// Contains the Setting value for User and SystemDefault
    /// </summary>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    public class UserDefaultValuePair<TValue> where TValue : class
    {
        /// <summary>
        /// Gets or sets the system default.
        /// </summary>
        /// <value>
        /// The system default.
        /// </value>
        public TValue SystemDefault { get; set; }

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        public TValue User { get; set; }

        /// <summary>
        /// Gets the including change for User Selection or Reset to Default
        /// </summary>
        public TValue ValidValue
        {
            get
            {
                // A null User means no user choice is stored, so the system default applies; User
                // wins whenever it is set. The class constraint on TValue is what allows this null
                // test.
                if (User == null)
                {
                    return SystemDefault;
                }
                else
                {
                    return User;
                }
            }
        }
    }
}
