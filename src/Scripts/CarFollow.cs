using UnityEngine;


public class CarFollow : MonoBehaviour {

public bool IsCam = false;
public GameObject Car;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// With IsCam false, x stays at 0 and only z tracks Car.
		if(IsCam == false){

		// Fixed height 15, 25 units behind; Car must be assigned.
		transform.position = new Vector3(0, 15, Car.transform.position.z-25);
	
		}
		if(IsCam == true){
			transform.position = new Vector3(Car.transform.position.x, 15, Car.transform.position.z-25);
		}
	}
}
