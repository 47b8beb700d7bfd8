/// <summary>
/// Lists the kinds of video ad zone: None, Interstitial or V4VC.
/// </summary>
public enum ADCVideoZoneType
{
    None,
    Interstitial,
    V4VC
}
