/*
 * When an object tagged Vehicle enters this trigger, applies the effect chosen by _upgrade and
 * hides the pickup. Coins and fuel play a particle effect and sound at the pickup and pass the
 * coin value or 500 points to GUIController. A speed boost raises the vehicle's turbine power
 * modifier and shows smoke, and GoBack undoes both ten seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
public class AddUpgrades : MonoBehaviour
{
    public int CoinValue;
    public PowerUpgrades _upgrade;
    public int startDelay;
    Animator animator;

    void Start()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Vehicle")
        {
			if (_upgrade == PowerUpgrades.coins)
			{

				MonoSingleton<GUIController>.Instance.CoinsToShow(CoinValue);
				MonoSingleton<GUIController>.Instance._makeNear = true;
				// Each kind of pickup shares one particle system held by GUIController, so it is
				// moved to this pickup before it plays.
				MonoSingleton<GUIController>.Instance._parts[0].gameObject.transform.position = this.transform.position;
				MonoSingleton<GUIController>.Instance._parts[0].Play();
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._coin);
                gameObject.SetActive(false);

			}
			else if (_upgrade == PowerUpgrades.fuel)
			{
				MonoSingleton<GUIController>.Instance._parts[1].gameObject.transform.position = this.transform.position;
				MonoSingleton<GUIController>.Instance._parts[1].Play();
				MonoSingleton<GUIController>.Instance.PointsToADD(500);

                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._fuel);
                gameObject.SetActive(false);
            }   
            else  if (_upgrade == PowerUpgrades.speedBoost)
            {
                // GoBack subtracts the same 1.5, so two overlapping boosts move a modifier m to m
                // + 3 and back to m once both have run.
                MonoSingleton<GUIController>.Instance.vehicle.GetComponent<CarController>().engine.turbine.powerModifier += 1.5f;
                MonoSingleton<GUIController>.Instance._Smoke.gameObject.SetActive(true);
                Invoke("GoBack", 10);
                gameObject.SetActive(false);
            }

        }
    }

    void GoBack()
    {
        MonoSingleton<GUIController>.Instance.vehicle.GetComponent<CarController>().engine.turbine.powerModifier -= 1.5f;
        MonoSingleton<GUIController>.Instance._Smoke.gameObject.SetActive(false);
    }
}
