namespace GoogleMobileAds.Common
{
    // Defines the Initialize method of the mobile ads client.
    public interface IMobileAdsClient
    {
        // Google Mobile ads initialisation.
        void Initialize(string appId);

        // Sets the app's audio volume.
        void SetApplicationVolume(float volume);

        // Sets whether the app should be muted.
        void SetApplicationMuted(bool muted);

        // Sets whether the app should be paused on background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
