namespace GoogleMobileAds.Common
{
    /// <summary>
    /// These settings apply to the whole app rather than to a single ad.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize the AdMob app, must be done before requesting ads.
        void Initialize(string appId);

        // Set the application volume level.
        void SetApplicationVolume(float volume);

        // Mute the application, set to true to turn off the audio in the application.
        void SetApplicationMuted(bool muted);

        // Sets the value of the flag indicating whether your app is put in the background and sets its
        // volume to zero.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
