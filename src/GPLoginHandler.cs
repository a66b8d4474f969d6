/*
 * Signs in to Google Play once. NewGPLoginHandler makes the object, and the caller must then call
 * Login. An existing connection finishes at once; otherwise the handler subscribes and connects.
 * Either way Finish calls back and destroys the object.
 */
using UnityEngine;

/// <summary>
/// One sign-in to Google Play: calls back true once connected, false when the connection fails,
/// then removes itself.
/// </summary>
public class GPLoginHandler : MonoBehaviour {
    public System.Action<bool> loginComplete;

    public void Login() {
        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
            Finish(true);
            return;
        }
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
        GooglePlayConnection.instance.connect();
    }

    void OnConnectionResult(GooglePlayConnectionResult result) {
        // Unsubscribes first, so a later connection result never reaches the destroyed handler.
        GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
        Finish(result.IsSuccess);
    }

    void Finish(bool isLogin) {
        if(loginComplete != null)
            loginComplete(isLogin);
        KillThis();
    }

    public static GPLoginHandler NewGPLoginHandler(System.Action<bool> _loginComplete) {
        GameObject obj = new GameObject("GPLoginHandler");
        GPLoginHandler lh = obj.AddComponent<GPLoginHandler>();
        lh.loginComplete = _loginComplete;
        return lh;
    }

    void KillThis() {
        Destroy(this.gameObject);
    }
}
