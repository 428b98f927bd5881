/*
 * Sizes a third-person camera to a vehicle. Awake turns the model's renderer bounds into a
 * distance and a height, and SetCameraSettings copies them onto the scene's RCC_Camera if one
 * exists.
 */
using UnityEngine;

/// <summary>
/// Automated camera settings.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Auto Camera Config")]
public class RCC_CameraConfig : MonoBehaviour {

    private Bounds combinedBounds;

    public bool automatic = true;
    public float distance = 10f;
    public float height = 5f;

    private void Awake()
    {

        if (automatic)
        {

            Quaternion rot = transform.rotation;
            
            // Bounds are measured with the rotation cleared so they follow the model's own axes,
            // then the rotation is put back.
            transform.rotation = Quaternion.identity;

            // A largest half-size of 4 gives distance 4.8 and height 2; a half-size of 1.5 gives
            // 0.75, which is raised to 1.
            distance = MaxBoundsExtent(transform) * 1.2f;
            height = MaxBoundsExtent(transform) * .5f;

            if (height < 1f)
                height = 1f;

            transform.rotation = rot;

        }

    }

    public void SetCameraSettings()
    {

        RCC_Camera RCCCamera = FindObjectOfType<RCC_Camera>();

        if (RCCCamera == null)
            return;
        
        RCCCamera.TPSDistance = distance;
        RCCCamera.TPSHeight = height;
    }

    public static float MaxBoundsExtent(Transform obj)
    {
        Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
        Renderer render;

        Bounds bounds = new Bounds();
        bool init = false;

        for (int j = 0; j < renders.Length; j++)
        {

            // Trail and particle renderers are left out. If no renderer remains, the bounds stay
            // empty and 0 is returned.
            if (renders[j] is TrailRenderer || renders[j] is ParticleRenderer || renders[j] is ParticleSystemRenderer)
                continue;

            render = renders[j];

            if (!init)
            {

                init = true;
                bounds = render.bounds;

            }
            else
            {

                bounds.Encapsulate(render.bounds);

            }

        }

        float max = Mathf.Max(bounds.extents.x, bounds.extents.y, bounds.extents.z);

        return max;

    }

}
