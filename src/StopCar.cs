using UnityEngine;

public class StopCar : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    void OnCollisionEnter(Collision colInfo)
    {
        // The tween stops on contact with either tractor part, matched by object name, so renaming
        // those objects stops this from working.
        if (colInfo.gameObject.name == "tractorFront" || colInfo.gameObject.name == "tractorBack")
        {
            gameObject.GetComponent<TweenPosition>().enabled = false;
        }
    }
}
