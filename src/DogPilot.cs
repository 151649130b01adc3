/*
 * Animates a parachuting dog block. While its TowerBlock is not valid, the dog descends at
 * fallPerSecond and glides its x toward a point offset from target. Once it is no longer above the
 * target, or has no target, it switches to gravity with the miss sprite. When the block turns
 * valid, the landing animation starts once; a game stop event freezes the dog on the dead sprite.
 */
using UnityEngine;

public class DogPilot : MonoBehaviour {

    public GameObject target;
    public float xPositionTargeted;
    public UISprite dog;
    public GameObject parachute;
    public TowerBlock block;

    public string spriteAnimName;
    public string spriteMissName;
    public string spriteDeadName;

    public float fallPerSecond;

    public float speedDecal;
    // Use this for initialization
    void Start() {
        // Overwrites any inspector value of block.
        block = GetComponent<TowerBlock>();
        // Removed again in OnDestroy, so the shared event never calls a destroyed object.
        Events.instance.GameStopEvent += onGameStop;
    }

    void OnDestroy() {
        Events.instance.GameStopEvent -= onGameStop;
    }
    // Update is called once per frame
    bool valided = false;
    float velocity = 0;

    void Update() {
        if(!block.isValid) {
            transform.position -= Vector3.up * fallPerSecond * Time.deltaTime;
            if( target != null) {
                // Compares the target's top edge with this object's bottom edge, using
                // localScale.y as the height.
                if( target.transform.position.y + target.transform.localScale.y / 2.0f < transform.position.y - transform.localScale.y / 2.0f) {
                    if(transform.position.x != target.transform.position.x - xPositionTargeted) {
                        // SmoothDamp with speedDecal as smoothing time moves x toward the target's
                        // x minus xPositionTargeted.
                        transform.position = new Vector3(Mathf.SmoothDamp(transform.position.x, target.transform.position.x - xPositionTargeted,ref velocity,speedDecal), transform.position.y, transform.position.z);
                    }
                    //Position x smooth
                }
                else if(!GetComponent<Rigidbody>().useGravity) {
                    dog.spriteName = spriteMissName;
                    GetComponent<Rigidbody>().useGravity = true;
                    parachute.SetActive(false);
                }
            }
            else if(!GetComponent<Rigidbody>().useGravity) {
                dog.spriteName = spriteMissName;
                GetComponent<Rigidbody>().useGravity = true;
                parachute.SetActive(false);
            }

        }
        else if(!valided) {
            // Frame suffix 0001 is set before the sprite animation is enabled.
            dog.spriteName = spriteAnimName + "0001";
            dog.GetComponent<UISpriteAnimation>().enabled = true;
            parachute.SetActive(false);
            valided = true;
        }

    }

    //Kill game
    public void onGameStop() {
        dog.GetComponent<UISpriteAnimation>().enabled = false;
        dog.spriteName = spriteDeadName;
        enabled = false;
    }
}
