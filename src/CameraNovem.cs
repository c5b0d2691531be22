/*
 * Moves the camera after a target on a smoothed path, keeps it inside x/y limits, and runs a
 * full-screen sprite fade. Two sets of limits and Z offsets are stored, one near and one far.
 * ActivateNewSettings copies the set that farAway selects into the live limits and _OffsetZ, and
 * ChangeCamDist flips farAway and reapplies. Each setter stores its values and reapplies them at
 * once. Update first advances any fade. Then, unless free, it clamps the target's x/y, adds yshift
 * and SmoothDamps toward that point at Z _OffsetZ.
 */
using UnityEngine;

public class CameraNovem : MonoBehaviour
{
    public bool free;
    /// <summary>
    /// Set in Awake to the instance being woken; other scripts reach the camera through this field.
    /// </summary>
    public static CameraNovem init;
    public float xshift;

    public float yshift;

    public float limXmin;
    public float limXmax;
    public float limYmin;
    public float limYmax;

    //links-----------------------------
    public Transform target;
    public float damping = 1f;

    public float _near;
    public float _far;
    public float _DownNear;
    public float _DownFar;
    public float _UpNear;
    public float _UpFar;
    public float _Left;
    public float _Right;
  
    public bool farAway;

    /// <summary>
    /// World Z the camera keeps while following; ActivateNewSettings sets it to _near or _far.
    /// </summary>
    public float _OffsetZ;
#pragma warning disable CS0414
    /// <summary>
    /// Velocity that SmoothDamp reads and writes each frame; it must persist between frames for the
    /// damping to stay continuous.
    /// </summary>
    private Vector3 m_CurrentVelocity;
#pragma warning restore CS0414

    public Animator anim;

    public Animator animUICamDist;
    //FADE***********************

    public SpriteRenderer sprFadeToBlack;
    /// <summary>
    /// Alpha the fade snaps to when timer runs out; whether it is above 0 also picks the lerp
    /// target (white if above 0, clear otherwise).
    /// </summary>
    public float alpha;
    public bool fade;
    /// <summary>
    /// Seconds left in the current fade; both fade methods start it at 2.
    /// </summary>
    public float timer;

    private int sceneNum;
    private bool loadScene;
    //***************************

    void Awake()
    {
        // Registered first, so the fade and positioning below already act on the current instance.
        init = this;
        FadeToWhite();
        // When not free, snaps straight onto the target so the camera does not glide in from its
        // scene position; target must be assigned here.
        if (!free)
            transform.position = new Vector3(target.position.x, target.position.y, _OffsetZ);

    }

    public void SetCameraParameters(float near, float far,
        float downNear, float downFar, float upNear, float upFar, float left, float right)
    {
        _near = near;
        _far = far;
        _DownNear = downNear;
        _DownFar = downFar;
        _UpNear = upNear;
        _UpFar = upFar;
        _Left = left;
        _Right = right;
        ActivateNewSettings();
    }

    public void SetParametresTraktorHelicFarNear(float near, float far)
    {
        _near = near;
        _far = far;
        ActivateNewSettings();
    }
    public void SetParametresTraktorHelicLimitter(float downNear, float downFar,
        float upNear, float upFar, float left, float right)
    {
        _DownNear = downNear;
        _DownFar = downFar;
        _UpNear = upNear;
        _UpFar = upFar;
        _Left = left;
        _Right = right;
        ActivateNewSettings();
    }

    /// <summary>
    /// Applies the near or far set according to farAway. The x limits are shared by both sets. In
    /// free mode nothing changes, including the animator flag.
    /// </summary>
    public void ActivateNewSettings()
    {
        if (!free)
        {
            if (!farAway)
            {
                _OffsetZ = _near;
                limYmin = _DownNear;
                limYmax = _UpNear;
                limXmin = _Left;
                limXmax = _Right;
            }
            else
            {
                _OffsetZ = _far;
                limYmin = _DownFar;
                limYmax = _UpFar;
                limXmin = _Left;
                limXmax = _Right;
            }

            // The UI animator's "far" bool mirrors farAway; the animator is optional.
            if (animUICamDist!=null)
            animUICamDist.SetBool("far", farAway);
        }
    }

    void Start()
    {
        // Unless free, overwritten straight away, because the check below always passes after
        // farAway is cleared.
        _OffsetZ = _near;
        farAway = false;
        if (animUICamDist != null)
            animUICamDist.SetBool("far", farAway);
        // farAway was just set false, so this always runs; unless free, the camera starts far.
        if (!farAway)
            ChangeCamDist();
    }

    /// <summary>
    /// Toggles between near and far, so two calls in a row restore the original set.
    /// </summary>
    public void ChangeCamDist()
    {
        farAway = !farAway;
        ActivateNewSettings();
    }

    /// <summary>
    /// Starts from a clear colour and lerps toward white for 2 s, then snaps alpha to 1. The scene
    /// arguments are only stored here.
    /// </summary>
    public void FadeToBlack(bool sceneload,int numofscn)
    {
        loadScene=sceneload;
        sceneNum=numofscn;
        sprFadeToBlack.color = Color.clear;
        alpha=1;
        timer=2;
        fade=true;
    }

    /// <summary>
    /// Starts from white and lerps toward clear for 2 s, ending at alpha 0. Awake calls it, so
    /// every scene opens with this fade.
    /// </summary>
    public void FadeToWhite()
    {
        sprFadeToBlack.color = Color.white;
        alpha=0;
        timer=2;
        fade=true;
    }

    void Update()
    {
        
        if (fade){
            if(timer<=0)
            {
                 // Only the alpha is forced here; r, g and b keep whatever the lerp reached.
                 sprFadeToBlack.color= new Color(sprFadeToBlack.color.r,sprFadeToBlack.color.g,sprFadeToBlack.color.b, alpha);
                fade=false;
                
            }else{
                timer-=Time.deltaTime;
                if (alpha > 0)
                {
                    // Each frame closes a fixed share of the gap (t = deltaTime × 1.5). At 60 fps
                    // t ≈ 0.025, and after 2 s (about 120 frames) about 0.975^120 ≈ 5% of the gap
                    // remains, which the snap at timer expiry removes.
                    sprFadeToBlack.color=Color.Lerp(sprFadeToBlack.color,Color.white,Time.deltaTime*1.5f);
                }
                else
                {
                    sprFadeToBlack.color=Color.Lerp(sprFadeToBlack.color,Color.clear,Time.deltaTime*1.5f);
                }
            }
        }
        if (!free)
        {
            Vector3 desPos = target.position;
            // Clamps the target point, not the camera. For example, with limits 8..34 a target at
            // x = 40 is followed only as far as x = 34.
            desPos = new Vector3( //lim position
                Mathf.Clamp(desPos.x, limXmin, limXmax),
                Mathf.Clamp(desPos.y, limYmin, limYmax),
                desPos.z);

            // yshift is added after clamping, so it can carry the camera past limYmax or limYmin.
            newPos = Vector3.SmoothDamp( // smoothepos
                transform.position, new Vector3(desPos.x, desPos.y + yshift, _OffsetZ), ref m_CurrentVelocity, damping);

            transform.position = newPos;
        }
    }

    /// <summary>
    /// Last position computed by Update; kept public for reading.
    /// </summary>
    public Vector3 newPos;
    public void AnimOff()
    {
        anim.enabled = false;
    }

}
