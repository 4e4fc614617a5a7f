namespace FyberPlugin
{
    /// <summary>
    /// The user's connection status (wifi or mobile carrier)
    /// </summary>
    public enum UserConnection
    {
        /// <summary>
        /// Members keep lowercase snake_case names, so renaming one changes its ToString text.
        /// </summary>
        wifi,
        three_g
    }

    /// <summary>
    /// The user's education level
    /// </summary>
    public enum UserEducation
    {
        /// <summary>
        /// other comes before none, so the default zero value of this enum is other.
        /// </summary>
        other,
        none,
        high_school,
        in_college,
        some_college,
        associates,
        bachelors,
        masters,
        doctorate,
    }

    /// <summary>
    /// The user's ethnicity
    /// </summary>
    public enum UserEthnicity
    {
        asian,
        black,
        hispanic,
        indian,
        middle_eastern,
        native_american,
        pacific_islander,
        white,
        other
    }

    /// <summary>
    /// The user's gender
    /// </summary>
    public enum UserGender
    {
        male,
        female,
        other
    }

    /// <summary>
    /// The user's marital status
    /// </summary>
    public enum UserMaritalStatus
    {
        single,
        relationship,
        married,
        divorced,
        engaged
    }

    /// <summary>
    /// The user's sexual orientation
    /// </summary>
    public enum UserSexualOrientation
    {
        straight,
        bisexual,
        gay,
        unknown
    }
}
