// Stand-in for the billing and ad-switch service: every switch is off and no payment is ever taken.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MarketingController : MonoBehaviour
{
    public enum MarketId { diamond2000_6 }

    public static MarketingController Instance;
    // Feature switches by index (1 = on); all off.
    public int[] isOn = new int[28];
    public GameObject m_failedPanel;
    public bool isFailedPanelOpen;
    public List<MarketId> buyRequests = new List<MarketId>();
    public bool lastBuyPaid;
    // Null: every purchase stays unpaid. A test may set it to pay (and grant) a purchase itself.
    public Func<MarketId, bool> testPurchase;

    void Awake()
    {
        Instance = this;
    }

    // Records the request; nothing is granted here.
    public void ShowBuy(MarketId id)
    {
        buyRequests.Add(id);
        lastBuyPaid = testPurchase != null && testPurchase(id);
        Debug.Log("MarketingController.ShowBuy " + id + (lastBuyPaid ? ": paid" : ": unpaid"));
    }

    public void OpenFailedPanel()
    {
        isFailedPanelOpen = true;
        if (m_failedPanel != null) m_failedPanel.SetActive(true);
    }
}
