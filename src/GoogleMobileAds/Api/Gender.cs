using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents one of the following genders: male, female, or unknown.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so it is also the default value of an unset Gender.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
