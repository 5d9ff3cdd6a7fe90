/*
 * When the object named Train enters this trigger, the trigger's name is mapped to a city number
 * and copied to GameController, raising CityChange.
 */
using UnityEngine;

public class EnteringNewCity : MonoBehaviour {

	public GameObject Train;
	/// <summary>
	/// Static, so every city trigger shares it; it holds the last mapped number.
	/// </summary>
	public static int ThisCity = 0;
	public static bool CityChange;

	void OnTriggerEnter (Collider other){

		if (GameController.CurrentCityInt == ThisCity || GameController.CurrentCityInt != ThisCity){

			// Any other object name leaves ThisCity at its previous value.
			switch (gameObject.name) {

			case "City1":
				ThisCity = 1;
				break;

			case "City2": 
				ThisCity = 2;
				break;

			case "City3": 
				ThisCity = 3;
				break;

			case "City4":
				ThisCity = 4;
				break;

			case "City5":
				ThisCity = 5;
				break;



			}
	
			//Here, the train collides with the city collider and "changes cities"
			if (other.name == "Train") {

				GameController.CurrentCityInt = ThisCity;

				// Only set here; this class never clears it.
				CityChange = true;

			}

	
		}


}
	}
