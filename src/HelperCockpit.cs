/*
 * Drives a vehicle cockpit's rain glass, wipers, camera placement and emission colors. Awake
 * caches a material for each glass with alpha set to zero and hides the weather effect.
 * WiperControl switches glass alpha instantly, while GlassEfect fades it through named coroutines
 * that share those cached materials. WiperStart loops wiper rotations with DOTween, and WiperStop
 * rewinds them. SetCameraPosition copies the inner camera's pose onto the parent EffectsBody's
 * cockpit camera and registers this helper there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HelperCockpit : MonoBehaviour
{
    [System.Serializable]
    public class EmissionChange
    {
        public MeshRenderer mesh; 
        public Color colorNight;
        public Color colorDay;
    }

    List<Material> glassMaterials = new List<Material>();
    public Transform innerCam;
    public GameObject weatherEffect;
    [Range(0.1f, 1)]
    public float fadeSpeed = 1;
    public AudioSource wiperEffect;
    public Transform[] wipers;
    public GameObject[] glasses;

    public EmissionChange[] cockpitEmissions;

    List<Tweener> tweeners = new List<Tweener>();

    GameObject steerAnimation;

    void Awake()
    {
        foreach (GameObject glass in glasses)
        {
            // Renderer.material gives this renderer its own material instance, so alpha changes
            // don't reach other objects sharing the asset.
            Material mat = glass.GetComponent<Renderer>().material;
            mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, 0);
            glassMaterials.Add(mat);
        }

        weatherEffect.SetActive(false);

        steerAnimation = FindExtensions.FindChild(gameObject, "hands");
        if (steerAnimation)
        {
            // DriverHand defaults to 1; any other stored value maps to -1 and hides the hands
            // object.
            int hand = PlayerPrefs.GetInt("DriverHand", 1) == 1 ? 1 : -1;
            if (hand == -1)
                steerAnimation.SetActive(false);
        }
    }

    public void SetCameraPosition()
    {
        // Needs an EffectsBody on this object or a parent; the pose is copied once, not followed
        // afterwards.
        EffectsBody effectsBody = GetComponentInParent<EffectsBody>();
        effectsBody.cockpitCamera.transform.position = innerCam.transform.position;
        effectsBody.cockpitCamera.transform.rotation = innerCam.transform.rotation;

        effectsBody.cockpitHelper = this;
    }

    public void WiperControl()
    {
        bool rain = TOD_EventManager.ins.isRaining;

        if (rain)
        {
            weatherEffect.SetActive(true);

            foreach (Material mat in glassMaterials)
            {
                mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, 1);
            }
        }
        else
        {
            weatherEffect.SetActive(false);

            foreach (Material mat in glassMaterials)
            {
                mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, 0);
            }
        }
    }

    public void GlassEfect(bool on)
    {
        // Unity cannot start coroutines on an inactive object, so the call is skipped and the
        // weather effect is left as it was.
        if (!gameObject.activeInHierarchy) return;

        // Started by name, so a fade still running can be stopped before the next one.
        StopCoroutine("GlassFadeIn");
        StopCoroutine("GlassFadeOut");

        if (on)
        {
            weatherEffect.SetActive(true);
            // Both fades read glassMaterials[0], so they are started only when at least one glass
            // exists.
            if (glasses.Length > 0)
                StartCoroutine("GlassFadeIn");
        }
        else
        {
            weatherEffect.SetActive(false);
            if (glasses.Length > 0)
                StartCoroutine("GlassFadeOut");
        }
    }

    public void WiperStart()
    {
        wiperEffect.Play();

        foreach (Transform wiper in wipers)
        {
            // Caps the list at two tweens, so repeated calls don't stack rotations; with three
            // wipers, only the first two are animated.
            if (tweeners.Count < 2)
            {
                // Each half cycle adds 90 degrees on local Y over 0.565 s, and infinite Yoyo loops
                // swing it back and forth.
                Tweener wiperTweener = wiper.DOLocalRotate(new Vector3(0, 90), 0.565f, RotateMode.LocalAxisAdd)
              .SetLoops(-1, LoopType.Yoyo)
              .SetEase(Ease.InOutSine);

                wiperTweener.Restart(true, -1);

                tweeners.Add(wiperTweener);
            }
        }
    }

    public void WiperStop()
    {
        wiperEffect.Stop();
        // Each loop is killed once its rewind is back at the start.
        foreach (Tweener tweener in tweeners)
            tweener.OnRewind(() => tweener.Kill());
        tweeners.Clear();

        foreach (Transform wiper in wipers)
        {
            // Plays the wiper's tweens back smoothly toward their start angle.
            wiper.DOSmoothRewind();
        }
    }

    IEnumerator GlassFadeOut()
    {
        // Each fade starts from the glass's present alpha.
        float alpha = glassMaterials[0].color.a;

        // With fadeSpeed 1 at 50 fps (deltaTime 0.02), fading from alpha 1 takes about 50 frames,
        // one second; a fadeSpeed of 0.5 doubles that.
        while (alpha > 0)
        {
            alpha -= fadeSpeed * Time.deltaTime;

            foreach (Material mat in glassMaterials)
            {
                mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, alpha);
            }

            yield return null;
        }
    }

    IEnumerator GlassFadeIn()
    {
        // Mirrors GlassFadeOut, rising from the current alpha toward 1.
        float alpha = glassMaterials[0].color.a;

        while (alpha < 1)
        {
            alpha += fadeSpeed * Time.deltaTime;

            foreach (Material mat in glassMaterials)
            {
                mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, alpha);
            }

            yield return null;
        }
    }

    public void SetEmission(int value)
    {
        foreach (EmissionChange emission in cockpitEmissions)
        {
            if (emission.mesh.materials.Length > 0)
            {
                // Renderer.materials returns a new array on each read, so the edited entries are
                // collected and assigned back as one array.
                Material[] materials = new Material[emission.mesh.materials.Length];

                for (int c = 0; c < emission.mesh.materials.Length; c++)
                {
                    materials[c] = emission.mesh.materials[c];
                    // A value of 0 or less selects the day color; any positive value selects
                    // night.
                    materials[c].SetColor("_EmissionColor", value <= 0 ? emission.colorDay : emission.colorNight);
                }
                emission.mesh.materials = materials;
            }
            else
            {
                // Reached when the renderer reports no materials in its array.
                emission.mesh.material.SetColor("_EmissionColor", value <= 0 ? emission.colorDay : emission.colorNight);
            }
        }
    }
}
