// A plain stand-in for the outside ads service: it takes each ad request and shows nothing.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public void RequestForAd()
    {
    }
}
