/*
 * Keeps the player's coin balance in DataController, saving and redrawing CoinsText after every
 * change, and sells part upgrades for whichever truck is flagged selected. GetInformation records
 * a part and shows its level and next price; BuyUpgrade then charges for that recorded part,
 * raises its level and its highest level, and shows the result. BuyPoints adds coins only after
 * the store answers paid.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coins, the shop's price and name texts, and the selected truck's part upgrades.
/// </summary>
public class ShopInventory : MonoSingleton<ShopInventory>
{
    public Text _PriceValue, TruckName, CoinsText, UpgradeLevelText;

    /// <summary>
    /// Starts as Engine, the enum's first value, so BuyUpgrade before any GetInformation buys an
    /// engine level.
    /// </summary>
    private InventoryType _item;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RefreshUI();
    }

    public void AddAmount(int amount)
    {
        DataController.Instance.PlayerCoins += amount;
        DataController.Instance.Save_Data();
        RefreshUI();
    }

    public void DeductAmount(int amount)
    {
        // Nothing here stops the balance going below zero; RaceYes and BuyUpgrade compare the
        // coins with the price before calling.
        DataController.Instance.PlayerCoins -= amount;
        DataController.Instance.Save_Data();
        RefreshUI();
    }

    public void RefreshUI()
    {
        CoinsText.text = DataController.Instance.PlayerCoins.ToString();
    }

    /// <summary>
    /// Shows the selected truck's level of this part and the price of its next level. Without a
    /// selected truck nothing is shown.
    /// </summary>
    public void GetInformation(InventoryType item)
    {
        _item = item;
        TruckInventory truck = SelectedTruck();
        if (truck == null)
        {
            return;
        }
        UpgradeLevelText.text = "Level: " + PartLevel(truck, item);
        _PriceValue.text = NextPrice(truck, item).ToString();
    }

    /// <summary>
    /// Buys the next level of the part last shown by GetInformation.
    /// </summary>
    public void BuyUpgrade()
    {
        TruckInventory truck = SelectedTruck();
        if (truck == null)
        {
            return;
        }
        int price = NextPrice(truck, _item);
        if (DataController.Instance.PlayerCoins < price)
        {
            Message.Instance.AppearMessage("You dont have enough coins to buy this upgrade");
            return;
        }
        DeductAmount(price);
        // Data_Set takes all five levels at once, so each is copied and only the recorded part is
        // raised before writing them back.
        int engine = truck._Engine;
        int turbo = truck._Turbo;
        int driveTrain = truck._DriveTrain;
        int suspension = truck._Suspension;
        int control = truck._Control;
        switch (_item)
        {
            case InventoryType.Engine:
                engine++;
                break;
            case InventoryType.Turbo:
                turbo++;
                break;
            case InventoryType.DriveTrain:
                driveTrain++;
                break;
            case InventoryType.Suspension:
                suspension++;
                break;
            case InventoryType.Control:
                control++;
                break;
        }
        DataController.Instance.Data_Set(truck._TruckId, engine, turbo, driveTrain, suspension, control);
        // Highest levels only grow: Math.Max keeps a stored highest that is above the current
        // level.
        DataController.Instance.Highest_Data_set(truck._TruckId,
            System.Math.Max(truck.highest_Engine, engine),
            System.Math.Max(truck.highest_Turbo, turbo),
            System.Math.Max(truck.highest_DriveTrain, driveTrain),
            System.Math.Max(truck.highest_Suspension, suspension),
            System.Math.Max(truck.highest_Control, control));
        GetInformation(_item);
    }

    /// <summary>
    /// Message's IAPButton: coins are added only when the store reports the points pack paid.
    /// </summary>
    public void BuyPoints()
    {
        // Message.Instance.amount is read when the answer arrives, not when the purchase starts.
        Stores.Store.Purchase(Message.Instance.PointsId, paid =>
        {
            if (paid)
            {
                AddAmount(Message.Instance.amount);
                Message.Instance.CloseMessageBox();
            }
            else
            {
                Message.Instance.AppearMessage("The purchase did not go through. No coins were added");
            }
        });
    }

    TruckInventory SelectedTruck()
    {
        // The first truck flagged selected wins; with none, null makes GetInformation and
        // BuyUpgrade return without showing or charging anything.
        foreach (TruckInventory truck in DataController.Instance.Get_Data())
        {
            if (truck._isselected)
            {
                return truck;
            }
        }
        return null;
    }

    int PartLevel(TruckInventory truck, InventoryType item)
    {
        switch (item)
        {
            case InventoryType.Engine:
                return truck._Engine;
            case InventoryType.Turbo:
                return truck._Turbo;
            case InventoryType.DriveTrain:
                return truck._DriveTrain;
            case InventoryType.Suspension:
                return truck._Suspension;
            // Control and any value outside the five names both land here.
            default:
                return truck._Control;
        }
    }

    /// <summary>
    /// Each level costs a tenth of the truck's price more than the one before.
    /// </summary>
    int NextPrice(TruckInventory truck, InventoryType item)
    {
        // Integer division per level: a truck costing 5000 at level 2 prices level 3 at 3 * 500 =
        // 1500; a cost below 10 makes every level free.
        return (PartLevel(truck, item) + 1) * (truck._cost / 10);
    }
}
