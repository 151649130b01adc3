using UnityEngine;

/// <summary>
/// Persistent singleton with no behaviour of its own; a later copy is destroyed.
/// </summary>
public class Manager : MonoBehaviour {

    #region singleton
	private static Manager mInst;
	public static Manager instance{ get { return mInst ; } } //retourne l'instance
	void Awake(){
		if( mInst == null ) mInst = this; //si je suis le seul je m'instancie
		else Destroy(gameObject);
		DontDestroyOnLoad(gameObject); //je ne veux pas me faire detruire entre les scenes
	}
    #endregion

	void Start () {
	
	}
}
