using UnityEngine;
using UnityEngine.UI;

public class ItemInformation : MonoBehaviour
{
    public InventoryType _OpenItemInfo;

    private void Awake()
    {
        
    }

    /// <summary>
    /// Will call all required objects to set to there respective item.
    /// </summary>
    public void OnEnable()
    {
        // Runs each time the panel is enabled, not once, so details refresh on every reopen using
        // the current _OpenItemInfo.
        MonoSingleton<ShopInventory>.Instance.GetInformation(_OpenItemInfo);
    }
}
