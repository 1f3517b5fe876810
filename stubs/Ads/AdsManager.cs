// Stand-in for the ad service's manager, not its code: the scripts only raise its flags; no ad is
// shown here.
public static class AdsManager
{
    public static bool ShowCB, ShowUnity;
}
