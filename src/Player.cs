/*
 * Singleton holding the player's inspector-editable settings; GameManager reads musicMute before
 * fading ambiance in. The first Player to wake becomes instance.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProperties
{
    public bool musicMute = false;
    public bool fxMute = false;
    public string language = "FR";
}

public class Player : MonoBehaviour
{
    #region singleton
    private static Player mInst;
    public static Player instance { get { return mInst; } } //retourne l'instance

    void Awake() {
        if (mInst == null) mInst = this; //si je suis le seul je m'instancie
    }
    #endregion

    public PlayerProperties properties;
}
