/*
 * Plays the hero's sounds through sor, each clip at its own volume field. Awake publishes this
 * component as instHeroSound so other scripts can call it. Step, StepLed and the methods in
 * ANIM_METHODS are private and not called within the class, so Unity can only reach them by name,
 * for example through animation events. SetOnCurActionTrigger and SetOffCurActionTrigger forward
 * to the Hero's action collider.
 */
using UnityEngine;

public class HeroSound : MonoBehaviour
{
  public static HeroSound instHeroSound;
  public AudioSource sor;

  public float volStep;
  public float volLedstep;
  public float volSkinChange;
  public float volBell;
  public float volHamEmpty;
  public float volHam;
  public float volKey;
  public float volChangeTool;

  public AudioClip[] step;
  public AudioClip[] stepLed;

  public AudioClip[] hamEmptyStrike;

  public AudioClip[] sndJump;
  public AudioClip sndKey;
  public AudioClip sndHam;
  public AudioClip sndtoolChange;
  public AudioClip sndBell;
  public AudioClip sndSkin;

  public Hero scrHero;

  public void SoundJump()
  {
    // The jump uses a fixed volume of 0.3 rather than one of the volume fields.
    sor.PlayOneShot(sndJump[Random.Range(0, sndJump.Length)], 0.3f);
  }

  private void Awake()
  {
    // If several instances run Awake, the last one to do so becomes instHeroSound.
    instHeroSound = this;
  }

  public void SoundSkinChange()
  {
    sor.PlayOneShot(sndSkin, volSkinChange);
  }

  public void RingMyBell()
  {
    sor.PlayOneShot(sndBell, volBell);
  }

  public void HammerOn()
  {
    sor.PlayOneShot(hamEmptyStrike[Random.Range(0, hamEmptyStrike.Length)], volHamEmpty);
  }

  public void SetOnCurActionTrigger()
  {
    scrHero.ActionTriggerSetOnn();
  }

  public void SetOffCurActionTrigger()
  {
    // Switching off disables the Hero's curCol directly, whereas switching on goes through
    // ActionTriggerSetOnn.
    scrHero.curCol.enabled = false;
  }

  void Step(int st)
  {
    // st indexes step directly, so it must lie within the array.
    sor.PlayOneShot(step[st], volStep);
  }

  void StepLed(int st)
  {
    sor.PlayOneShot(stepLed[st], volLedstep);
  }

  #region ANIM_METHODS

  void KeySound()
  {
    sor.PlayOneShot(sndKey, volKey);
  }

  void HammerSound()
  {
    sor.PlayOneShot(sndHam, volHam);
  }

  void ChangeTool()
  {
    sor.PlayOneShot(sndtoolChange, volChangeTool);
  }

  #endregion
}
