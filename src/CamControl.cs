/*
 * Keeps a static handle to the latest instance and replays named camera animator states from their
 * first frame.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{
  public static CamControl Instance;

  public Animator camAnimator;

  void Awake()
  {
    Instance = this;
  }

  public void StartAnim(string stateName)
  {
    camAnimator.Play(stateName, 0, 0);
  }
}
