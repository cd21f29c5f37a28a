/*
 * Chooses which truck body and wheel set an AI truck shows by switching pre-placed child objects
 * on and off, then moves four wheel colliders to match the chosen body. InstantiateRandomAITruck
 * and InstantiateSpecificTruck both hide every body, activate one, store its tag in Trucktag and
 * then call CheckWheel, which reads that tag, so Trucktag must be set before CheckWheel runs. The
 * four wheel arrays are parallel: the same index in each one is one wheel set.
 */
using UnityEngine;

public class SetAITruck : MonoSingleton<SetAITruck> {
	public GameObject[] WheelsFrontLeft;
	public GameObject[] WheelsFrontRight;
	public GameObject[] WheelsBackLeft;
	public GameObject[] WheelsBackRight;
	public GameObject[] TruckBodies;
	public GameObject[] Placements;
	public GameObject[] WheelColliders;
	/// <summary>
	/// Tag of the body activated most recently; CheckWheel uses it to choose a Placements entry.
	/// </summary>
	private string Trucktag;

	private void Awake() {
		// Each Awake overwrites Instance, so the last instance to wake is the one other code
		// reaches.
		Instance = this;
	}

	/// <summary>
	/// The category sets the range of body indices to draw from; the wheel set is drawn separately,
	/// so any body can be paired with any wheel set.
	/// </summary>
	public void InstantiateRandomAITruck(AICatogs Cat) {

		foreach(GameObject Body in TruckBodies) {
			Body.SetActive(false);
		}

		// The integer Random.Range excludes its upper bound, so this yields 0 to 7 and every wheel
		// array needs at least eight entries.
		int wheelSet = Random.Range(0 , 8);

		switch(Cat) {

			case AICatogs.any:
				// Yields 0 to 18, so TruckBodies needs at least nineteen entries.
				int anyBody = Random.Range(0, 19);
				TruckBodies[anyBody].SetActive(true);
				Trucktag = TruckBodies[anyBody].gameObject.tag;
				CheckWheel(wheelSet);
				break;
			case AICatogs.Cat1 :
				// Yields 0 to 4.
				int cat1Body = Random.Range(0 , 5);
				TruckBodies[cat1Body].SetActive(true);
				Trucktag = TruckBodies[cat1Body].gameObject.tag;
				CheckWheel(wheelSet);
				Debug.Log(cat1Body);
				break;
			case AICatogs.Cat2 :
				// Yields 6 to 10.
				int cat2Body = Random.Range(6 , 11);
				TruckBodies[cat2Body].SetActive(true);
				Trucktag = TruckBodies[cat2Body].gameObject.tag;
				CheckWheel(wheelSet);
				break;
			case AICatogs.Cat3 :
				// Yields 12 to 18.
				int cat3Body = Random.Range(12 , 19);
				TruckBodies[cat3Body].SetActive(true);
				Trucktag = TruckBodies[cat3Body].gameObject.tag;
				CheckWheel(wheelSet);
				break;
		}
	}

	/// <summary>
	/// Id is one-based: Id 1 activates TruckBodies[0], and Id 0 would index -1 and throw.
	/// </summary>
	public void InstantiateSpecificTruck(int Id) {
		foreach(GameObject Body in TruckBodies) {
			Body.SetActive(false);
		}

		Debug.Log(Id + " AI truck ID");

		TruckBodies[Id - 1].SetActive(true);
		Trucktag = TruckBodies[Id - 1].gameObject.tag;
		CheckWheel(Random.Range (0 , 8));
	}

	/// <summary>
	/// _id must be a valid index into all four wheel arrays.
	/// </summary>
	public void CheckWheel(int _id) {
		
		// Hiding every wheel first leaves only the set at _id visible.
		RemoveWheels();

		WheelsFrontLeft[_id].SetActive(true);
		WheelsBackLeft[_id].SetActive(true);
		WheelsFrontRight[_id].SetActive(true);
		WheelsBackRight[_id].SetActive(true);

		// Tag "PlacementN" uses Placements[N - 1]; for example, "Placement3" reads Placements[2].
		// Child k of that placement positions WheelColliders[k], so each placement needs at least
		// four children. A tag matching no case leaves the colliders where they were.
		switch(Trucktag) {
			case "Placement1" :
				WheelColliders [0].transform.localPosition = Placements [0].transform.GetChild(0).transform.localPosition;
				WheelColliders [1].transform.localPosition = Placements [0].transform.GetChild(1).transform.localPosition;
				WheelColliders [2].transform.localPosition = Placements [0].transform.GetChild(2).transform.localPosition;
				WheelColliders [3].transform.localPosition = Placements [0].transform.GetChild(3).transform.localPosition;
				break;
			case "Placement2" :
				WheelColliders [0].transform.localPosition = Placements [1].transform.GetChild(0).transform.localPosition;
				WheelColliders [1].transform.localPosition = Placements [1].transform.GetChild(1).transform.localPosition;
				WheelColliders [2].transform.localPosition = Placements [1].transform.GetChild(2).transform.localPosition;
				WheelColliders [3].transform.localPosition = Placements [1].transform.GetChild(3).transform.localPosition;
				break;
			case "Placement3" :
				WheelColliders [0].transform.localPosition = Placements [2].transform.GetChild(0).transform.localPosition;
				WheelColliders [1].transform.localPosition = Placements [2].transform.GetChild(1).transform.localPosition;
				WheelColliders [2].transform.localPosition = Placements [2].transform.GetChild(2).transform.localPosition;
				WheelColliders [3].transform.localPosition = Placements [2].transform.GetChild(3).transform.localPosition;
				break;
			case "Placement4" :
				WheelColliders [0].transform.localPosition = Placements [3].transform.GetChild(0).transform.localPosition;
				WheelColliders [1].transform.localPosition = Placements [3].transform.GetChild(1).transform.localPosition;
				WheelColliders [2].transform.localPosition = Placements [3].transform.GetChild(2).transform.localPosition;
				WheelColliders [3].transform.localPosition = Placements [3].transform.GetChild(3).transform.localPosition;
				break;
			case "Placement5" :
				WheelColliders [0].transform.localPosition = Placements [4].transform.GetChild(0).transform.localPosition;
				WheelColliders [1].transform.localPosition = Placements [4].transform.GetChild(1).transform.localPosition;
				WheelColliders [2].transform.localPosition = Placements [4].transform.GetChild(2).transform.localPosition;
				WheelColliders [3].transform.localPosition = Placements [4].transform.GetChild(3).transform.localPosition;
				break;
			case "Placement6" :
				WheelColliders [0].transform.localPosition = Placements [5].transform.GetChild(0).transform.localPosition;
				WheelColliders [1].transform.localPosition = Placements [5].transform.GetChild(1).transform.localPosition;
				WheelColliders [2].transform.localPosition = Placements [5].transform.GetChild(2).transform.localPosition;
				WheelColliders [3].transform.localPosition = Placements [5].transform.GetChild(3).transform.localPosition;
				break;
		}
	}

	/// <summary>
	/// Deactivates every wheel in all four arrays.
	/// </summary>
	private void RemoveWheels() {
		foreach(GameObject wheel in WheelsFrontLeft) {
			wheel.SetActive(false);
		}
		foreach(GameObject wheel in WheelsBackLeft) {
			wheel.SetActive(false);
		}
		foreach(GameObject wheel in WheelsFrontRight) {
			wheel.SetActive(false);
		}
		foreach(GameObject wheel in WheelsBackRight) {
			wheel.SetActive(false);
		}
	}

	/// <summary>
	/// any draws from the full body range, while Cat1 to Cat3 draw from separate index ranges.
	/// </summary>
	public enum AICatogs
	{
		any,
		Cat1,
		Cat2,
		Cat3
	}
}
