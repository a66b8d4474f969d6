/*
 * A field item that pucks wear down. Each puck contact, at most once per 0.05 seconds, plays a hit
 * animation and removes one hit point. Reaching zero plays a crash sound, spawns the destroy
 * effect and reports the effect type, hitting paddle id, position and impact velocity to
 * GameControl, then destroys or deactivates the item. Enabling refills hit points, and instance
 * items tell FieldItemGenerator when they go inactive.
 */
using UnityEngine;

public class FieldItemBehaviour : MonoBehaviour
{
  public GameObject destoyPrefab;
  public int fullHp;
  public TextMesh hpText;
  public bool noHpAndDestroy;
  public bool isInstanceItem;

  public FieldItemEffectType effectType;

  private Animator anim;

  private float lastHitTime;

  private int currentHp;

  private int lastHitId;

  private Vector3 lastHitVelocity;

  void OnEnable()
  {
    lastHitId = 0;
    // If fullHp is 0, this call runs the zero-hit-point sequence as soon as the item is enabled.
    SetHp(fullHp);
    lastHitTime = 0;
  }

  void OnDisable()
  {
    if(isInstanceItem)
    {
      FieldItemGenerator.Instance.FieldItemRemove(gameObject);
    }
  }

  void Start()
  {
    if(anim == null)
      anim = GetComponent<Animator>();
  }

  void OnCollisionEnter(Collision col)
  {
    if( currentHp > 0 
      && col.gameObject.tag == "Puck" 
      && Time.time > ( lastHitTime + 0.05f ) )
    {
      lastHitTime = Time.time;
      lastHitId = col.gameObject.GetComponent<PuckIdentifier>().lastHitPaddleId;
      lastHitVelocity = col.relativeVelocity;

      if (anim != null)
      {
          anim.Play("hit", 0, 0); // 애니매이션 실행.
      }

      AddHp(-1);
    }
  }

  /// <summary>
  /// A puck resting against the item is handled the same way, so sustained contact keeps draining
  /// one point every 0.05 seconds.
  /// </summary>
  void OnCollisionStay(Collision col)
  {
    if( currentHp > 0 
      && col.gameObject.tag == "Puck" 
      && Time.time > ( lastHitTime + 0.05f ) )
    {
      lastHitTime = Time.time;
      lastHitId = col.gameObject.GetComponent<PuckIdentifier>().lastHitPaddleId;
      lastHitVelocity = col.relativeVelocity;

      if (anim != null)
      {
        anim.Play("hit", 0, 0); // 애니매이션 실행.
      }

      AddHp(-1);
    }
  }

  public void SetHp(int hp)
  {
    currentHp = hp;
    
    if(hpText != null)
      hpText.text = currentHp.ToString();

    // Only an exact 0 triggers this, and AddHp clamps lower results to 0. For example, 1 + (-1)
    // gives 0 and the sequence runs once; after that the currentHp > 0 guard ignores further hits.
    if(currentHp == 0)
    {
      DCUtility.soundPopAtOrigin("crash", false);
      PoolManagerUtility.Spawn("effect", destoyPrefab, transform.position, transform.rotation);
      GameControl.Instance.FieldItemActive(effectType, lastHitId, transform.position, lastHitVelocity);
      
      if(noHpAndDestroy)
        Destroy(gameObject);
      else
        gameObject.SetActive(false);
    }
  }

  public void AddHp(int hp)
  {
    SetHp( Mathf.Clamp(currentHp + hp, 0, 10000) );
  }
}
