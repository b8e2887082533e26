using UnityEngine;

public class CarsInMenu : MonoBehaviour {
    public GameObject[] cars;
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
