using UnityEngine;

public class RotateCoin : MonoBehaviour
{
    float rotationSpeed = 100f; // Speed of rotation

    // Update is called once per frame
    void Update()
    {
        // Rotate the object around its Y axis
        transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);

    }
}
