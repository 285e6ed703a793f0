/*
 * Resets the attached object's rotation to identity while keeping its current position.
 */
using UnityEngine;

public class GlassPaneController : MonoBehaviour
{
    public void ResetView()
    {
        transform.SetPositionAndRotation(transform.position, Quaternion.identity);
        transform.rotation.Set(0, 0, 0, 1);
    }

}
