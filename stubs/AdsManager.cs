// A plain stand-in for the outside ads service: it records each ad request and shows nothing.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public int adRequests;

    public void RequestForAd()
    {
        adRequests++;
    }
}
