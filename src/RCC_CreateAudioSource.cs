using UnityEngine;

/// <summary>
/// Creates audio source.
/// </summary>
public class RCC_CreateAudioSource : MonoBehaviour
{

    /// <summary>
    /// Used for retuning new AudioSource on the vehicle;
    /// </summary>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {

        GameObject audioSource = new GameObject(audioName);
        audioSource.AddComponent<AudioSource>();

        // Setting & getting AS transform values, copying from main vehicle, not newly created gameobject.
        AudioSource AS = audioSource.GetComponent<AudioSource>();
        AS.transform.position = go.transform.position;
        AS.transform.rotation = go.transform.rotation;
        // Parenting first keeps the source at the vehicle's world pose, and the later SetParent
        // calls keep that pose too.
        AS.transform.parent = go.transform;

        // Setting min-max distances.
        AS.minDistance = minDistance;
        AS.maxDistance = maxDistance;

        // Setting volume.
        AS.volume = volume;

        // Applying audio clip.
        AS.clip = audioClip;

        // Loop?
        AS.loop = loop;

        // Doppler effect.
        AS.dopplerLevel = .5f;

        // 2D or 3D
        if (minDistance == 0 && maxDistance == 0)
            AS.spatialBlend = 0f;
        else
            AS.spatialBlend = 1f;

        // Play now?
        if (playNow)
        {

            // Play on awake also restarts the sound whenever the object is re-enabled.
            AS.playOnAwake = true;
            AS.Play();

        }
        else
        {

            AS.playOnAwake = false;

        }

        // Without a clip the object is destroyed at once, so the returned source is gone at the
        // end of the frame.
        if (destroyAfterFinished)
        {

            if (audioClip)
                Destroy(audioSource, audioClip.length);
            else
                Destroy(audioSource);

        }

        // Set parents.
        if (go.transform.Find("All Audio Sources"))
        {

            audioSource.transform.SetParent(go.transform.Find("All Audio Sources"));

        }
        else
        {

            GameObject partAudios = new GameObject("All Audio Sources");
            partAudios.transform.SetParent(go.transform, false);
            audioSource.transform.SetParent(partAudios.transform, false);

        }

        return AS;

    }

    /// <summary>
    /// Adds filter to the new AudioSource.
    /// </summary>
    public static void NewHighPassFilter(AudioSource source, float freq, int level)
    {

        // A null source is ignored. Each call adds one more filter component.
        if (source == null)
            return;

        AudioHighPassFilter highPassFilter = source.gameObject.AddComponent<AudioHighPassFilter>();
        highPassFilter.cutoffFrequency = freq;
        highPassFilter.highpassResonanceQ = level;

    }

}
