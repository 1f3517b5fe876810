// Stand-in for the Google Mobile Ads types the project's ad interfaces name, not their code; no
// ad service is reached here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class CustomNativeEventArgs : EventArgs { }
    public class AdFailedToLoadEventArgs : EventArgs { }
}
