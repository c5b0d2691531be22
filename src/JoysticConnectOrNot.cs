/*
 * Shows whether a joystick is connected by checking Input.GetJoystickNames on enable and then once
 * per second of unscaled time, so the check keeps running while timeScale is 0. Any non-empty name
 * counts as connected, while an empty array or only empty-string names count as not connected. The
 * result sets the sprite on whichever of img and spren is assigned and switches between go_0 and
 * go_1.
 */
using UnityEngine;

public class JoysticConnectOrNot : MonoBehaviour
{
  public UnityEngine.UI.Image img;
  public SpriteRenderer spren;

  public Sprite spCon;
  public Sprite spNotCon;

  public GameObject go_0;
  public GameObject go_1;

  public string[] joysticks;
  public bool _bool;
  float tmr;

  private void OnEnable()
  {
    Check();
  }

  public void Update()
  {
    if (tmr <= 0)
    {
      Check();
      // tmr starts at 0, so the first Update checks again right after the check in OnEnable.
      tmr = 1;
    } else
    {
      tmr -= Time.unscaledDeltaTime;
    }
  }

  public void Check()
  {
    joysticks = Input.GetJoystickNames();
    if (joysticks.Length != 0)
    {
      _bool = false;
      // Every entry is scanned, so one connected name anywhere in the list is enough; unplugged
      // slots can remain in the list as empty strings.
      for (int i = 0; i < joysticks.Length; i++)
      {
        if (joysticks[i] != "")
        {
          _bool = true;
        }
      }
      if (_bool)
      {
        SetConnected();
      } else
      {
        SetNOTConnected();
      }
    } else
    {
      SetNOTConnected();
    }

  }

  public void SetConnected()
  {
    if (img != null)
    {
      img.sprite = spCon;
    }

    if (spren != null)
    {
      spren.sprite = spCon;
    }

    // Only go_0 is null-checked, so go_1 must be assigned whenever go_0 is.
    if (go_0 != null)
    {
      go_0.SetActive(false);
      go_1.SetActive(true);
    }
  }

  public void SetNOTConnected()
  {
    if (img != null)
    {
      img.sprite = spNotCon;
    }

    if (spren != null)
    {
      spren.sprite = spNotCon;
    }

    if (go_0 != null)
    {
      go_0.SetActive(true);
      go_1.SetActive(false);
    }
  }
}
