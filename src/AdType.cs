/*
 * Declares enums for ad sizes and ad types, plus three callback delegates for ad readiness,
 * availability and video rewards.
 */
#pragma warning disable 1591

public enum AdSizes
{
    Small = 0,
    Medium = 1,
    Large = 2
}

public enum AdTypes
{
    CPOverAll = 0,
    CPCategory,
    Video,
    Interstitial,
    Rewarded
}

public delegate void TapdaqReadyDelegate();
public delegate void AdAvailableDelegate(AdTypes ad, AdSizes size);
public delegate void RewardUserDelegate(Tapdaq.TDVideoReward ad);
