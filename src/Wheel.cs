/*
 * Draws a random prize from sectors and adds it as coins or sets it as the purchase bonus percent;
 * it can then start an auto spin.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public static Wheel instance;

    // prize sectors: coins, or the purchase bonus percent
    public int[] sectors = { 10, 20, 25, 50, 100 };

    void Awake()
    {
        instance = this;
    }

    public void openWheel(bool purchase_bonus, bool auto_spin)
    {
        int prize = sectors[Random.Range(0, sectors.Length)];
        if (purchase_bonus)
            World.player.set_wheel_purchase_bonus(prize);
        else
            World.player.add_coins(prize);

        if (auto_spin)
        {
            UISpinButton.AutoMode = true;
            UISlotController.instance.Spin();
        }
    }
}
