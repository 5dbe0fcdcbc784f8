/// <summary>
/// The store the game is published on; it picks the rate-us and more-apps addresses.
/// </summary>
public enum PublishingType { Google, Amazon }

public enum AdsNetwork { Admob, FaceBook, Unity }

public enum BannerNetwork { Admob, FaceBook }

/// <summary>
/// The networks tried in order, then the failover when none of them has an ad ready.
/// </summary>
[System.Serializable]
public class AdSequence
{
    public AdsNetwork[] Sequence;
    public AdsNetwork FailOver;
}

/// <summary>
/// The one network that banners come from.
/// </summary>
[System.Serializable]
public class BannerSequence
{
    public BannerNetwork Sequence;
}
