using UnityEngine;

public class TyreRotation : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins 500 degrees per second about local X. It halts when timeScale is 0.
		gameObject.transform.Rotate (500 * Time.deltaTime, 0, 0);
	}
}
