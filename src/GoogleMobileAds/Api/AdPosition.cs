using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a position to render a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Members take implicit values from 0, so inserting one shifts every later value.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
