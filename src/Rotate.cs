using UnityEngine;

public class Rotate : MonoBehaviour
{
    private Vector3 angle;
    void Start()
    {
        angle = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Adds 100 degrees per second around Y, so one full turn takes 3.6 seconds.
        angle.y += Time.deltaTime*100f;

        transform.eulerAngles = angle;
    }
}
