using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event data for an ad that failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the message associated with this event.
        /// </summary>
        public string Message { get; set; }
    }
}
