/*
 * Singleton that plays short visual effects. PlayFirework places the firework particle system at a
 * local position, plays it and hides it after five seconds. The two ring methods fade a sprite
 * from full alpha to zero while growing it one unit beyond defaultRingSize, then hide it when the
 * scale tween ends. Each effect uses a single shared object, so calling it again restarts that
 * object rather than adding a second one.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public ParticleSystem firework;
    public GameObject fullWhiteRing;
    public GameObject onClickRing;
    private static ParticleManager instance;
    /// <summary>
    /// Both rings start from this scale and grow to 4.45 on each axis.
    /// </summary>
    private Vector3 defaultRingSize = new Vector3(3.45f, 3.45f, 3.45f);

    void Awake()
    {
        instance = this;
    }

    public static ParticleManager GetInstance()
    {
        return instance;
    }

    public void PlayFirework(float X, float Y)
    {
        PlayParticle(firework, X, Y);
    }

    public void PlayFullWhiteRing(float X, float Y)
    {
        // X and Y are not used here; the ring plays wherever it already is, and only the _SO
        // variant moves it.
        fullWhiteRing.SetActive(true);
        LeanTween.alpha(fullWhiteRing, 0f, 0.8f).setFrom(1f);
        LeanTween.scale(fullWhiteRing, new Vector3(defaultRingSize.x + 1, defaultRingSize.y + 1, defaultRingSize.z + 1), 0.8f).setFrom(defaultRingSize).setOnComplete(() =>
        {
            fullWhiteRing.SetActive(false);
        }
        );
    }

    public void PlayFullWhiteRing_SO(float X, float Y, int sortOrder)
    {
        fullWhiteRing.SetActive(true);
        fullWhiteRing.gameObject.transform.position = new Vector3(X, Y, fullWhiteRing.gameObject.transform.position.z);
        // This reads a SpriteRenderer on the ring, so the ring object needs that component for
        // this method.
        fullWhiteRing.GetComponent<SpriteRenderer>().sortingOrder = sortOrder;
        LeanTween.alpha(fullWhiteRing, 0f, 0.8f).setFrom(1f);
        LeanTween.scale(fullWhiteRing, new Vector3(defaultRingSize.x + 1, defaultRingSize.y + 1, defaultRingSize.z + 1), 0.8f).setFrom(defaultRingSize).setOnComplete(() =>
        {
            fullWhiteRing.SetActive(false);
        }
        );
    }

    public void PlayClickRing(float X, float Y)
    {
        onClickRing.SetActive(true);
        // The fade starts from full alpha, so every click shows the ring again.
        LeanTween.alpha(onClickRing, 0f, 0.8f).setFrom(1f);
        // The scale tween ends and hides the ring after 0.5 seconds, while the 0.8-second fade is
        // still running, so the last 0.3 seconds of the fade are never seen.
        LeanTween.scale(onClickRing, new Vector3(defaultRingSize.x + 1, defaultRingSize.y + 1, defaultRingSize.z + 1), 0.5f).setFrom(defaultRingSize).setOnComplete(() =>
        {
            onClickRing.SetActive(false);
        }
        );
    }

    private void PlayParticle(ParticleSystem target, float X,float Y)
    {
        target.gameObject.SetActive(true);
        target.gameObject.transform.localPosition = new Vector3(X, Y, 0);
        // Stopping before playing restarts an effect that is already running instead of continuing
        // it.
        target.Stop();
        target.Play();
        // Five seconds after each call, the system is stopped and its object is turned off.
        StaticHelper.DispatchAfter(this, () =>
        {
            target.Stop();
            target.gameObject.SetActive(false);
        }, 5);
    }
}
