// Stand-in for the game's iOS bridge, iOSSDK: the calls GameDate makes on iOS. This platform is
// not iOS, so none of them is reached, and each does nothing.
public static class iOSSDK
{
    public static void ActivateShowAdmobButton() { }
    public static void ActivateHideAdmobButton() { }
    public static void ActivateAdmobInterButton() { }
    public static void ActivateRateButton() { }
    public static void ActivateRateButtonNormal() { }
    public static void ActivateShowVedioAdsButton() { }
    public static void ActivateShowVedioAdsButtonGameOver() { }
    public static void ActivateShowMoreAppButton() { }
    public static void ActivateCheckAdsWhetherCacheReadyButton() { }
    public static void ActivateOnShowDialoge(string info) { }
    public static void ActivateBuyProduct(string itemID) { }
}
