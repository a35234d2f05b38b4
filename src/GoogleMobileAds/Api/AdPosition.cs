/*
 * Declares the two screen edges where a banner ad can be placed.
 */
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top, Bottom
    };
}
