using UnityEngine;
using System.Collections;

/// <summary>
/// Startup and Quit are what switch the GameObject on and off; an override that skips the base
/// leaves it in its old state.
/// </summary>
public class DCObject : MonoBehaviour {

    public DCAction OnActionStart;
    public DCAction OnActionImpact;
    public DCAction OnActionEnd;

    public bool isQuitUsingCoroutine   = false;
	
	//--------------------for override---------------------
    // bật tắt object, object pooling cần override function này, !!!---HAY GỌI BASE---!!!
    public virtual void Startup()
    {
        enabled = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The argument is ignored here; subclasses that need it override this overload.
    /// </summary>
    public virtual void Startup(object arg)
    {
        Startup();
    }

    // bật tắt object, object pooling cần override function này, !!!---HAY GỌI BASE---!!!
    public virtual void Quit()
    {
        if (isQuitUsingCoroutine)
        {
            // The object stays active until the end of the frame; the coroutine can only start
            // while the object is active.
            StartCoroutine(QuitCoroutine());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Kill()
    {
        if (Time.timeScale > 0)
        {
            // A delayed Destroy counts scaled time, so with time stopped the object is destroyed
            // at once.
            Destroy(gameObject, 0.001f);
        }
        else
        {
            Destroy(gameObject);
        }
    }
	
    public virtual IEnumerator StartupCoroutine()
    {
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
    }

    public virtual IEnumerator QuitCoroutine()
    {
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
    }

    public virtual void Message(string msg)
    {

    }
    public virtual void Pause()
    {

    }
    public virtual void Resume()
    {

    }
	
    // lấy value theo string cụ thể, phụ thuộc vào kiểu dữ liệu object
    public virtual T GetValue<T>(string arg)
    {
        // Gives the type's default, such as 0 or null, unless overridden.
        return default(T);
    }

    public void ActionStart()
    {
        OnActionStart.doAction();
    }

    public void ActionImpact()
    {
        OnActionImpact.doAction();
    }

    public void ActionEnd()
    {
        OnActionEnd.doAction();
    }
}
