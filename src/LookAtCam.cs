/*
 * Turns this object to face the main camera every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAtCam : MonoBehaviour
{
    void Start()
    {
        Look();    
    }
    void Update()
    {
        Look();
    }
    void Look()
    {
        this.transform.LookAt(Camera.main.transform);
    }
}
