/*
 * Scrolls a background down as the game camera climbs, stacks new sky tiles, spawns drifting sky
 * objects on a timer, and plays a one-time intro on a rigged head and body. Start puts this object
 * and its children on a per-player layer and limits the grandparent camera to that layer. For two
 * players it gives that camera half the screen, then scatters premade objects. Update moves the
 * object from the camera height each frame, and the other steps key off the resulting local
 * height. While specialObject holds an object, only entries whose name contains "Cloud" are
 * spawned.
 */
using UnityEngine;

using System.Collections.Generic;

public class BackgroundMover : MonoBehaviour {

    //Pour le sky
    public GameObject sky;
    public GameObject cameraGame;
    /// <summary>
    /// Pool drawn at random; a name containing "Cloud" marks a cloud (random scale, no limit),
    /// anything else a special object (prefab scale, one at a time).
    /// </summary>
    public List<GameObject> objectInSky;
    public GameObject specialObject; //Get les dirigeables et les satelites pour qui'il y en ait un max
    /// <summary>
    /// Starts at 1, so the first spawned tile lands at 2 * ySky.
    /// </summary>
    private int indexSky;
    public float ySky; //=6 pour ityt
    public float zDecal; //=10 pour ityt

    /// <summary>
    /// Fraction of the camera's y applied, inverted, to this object; e.g. 0.45 with the camera at y
    /// = 100 puts this at y = -45.
    /// </summary>
    public float speedAscension; //=0.45f

    //Taxi
    public GameObject TELhead;
    public GameObject TELbody;
    public GameObject TELheadroot;
    /// <summary>
    /// Latches once the height passes ySky / 6; after that the head root only follows and never
    /// tilts again.
    /// </summary>
    private bool TELactivated = false;
    public GameObject smokeEffect;
    //Duplication
    public float frequenceObjectInSky;
    private float lastObject;
    public float numbrePremadeSkyObject;
    /// <summary>
    /// SmoothDamp state for the head root, carried across frames.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    void Start() {
        indexSky = 1;
        lastObject = Time.time;
        
        //Fake Layer Systeme
        if(transform.root.GetComponent<TowerManager>().playerNumberManager > 1) {
            gameObject.layer = LayerMask.NameToLayer("BackgroundP2");
        }
        // Children must share the layer, since the mask below admits this one layer only.
        for( int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.layer = gameObject.layer;
        }
        Camera camera = transform.parent.parent.GetComponent<Camera>();
        camera.cullingMask = 1 << gameObject.layer;

        if(GameManager.instance.numberOfPlayer > 1) {
            // Player 1 gets the left half of the screen and any other player number the right
            // half, both at full height.
            camera.pixelRect = new Rect(( transform.root.GetComponent<TowerManager>().playerNumberManager == 1  ? 0.0f : Screen.width * 0.5f), 0, Screen.width * 0.5f, Screen.height * 1.0f );
        }

       //Laisse des objets premade aux départ
        for(int i = 0; i < numbrePremadeSkyObject; i++) {
            // Raw local y is used here, e.g. y = 0 and ySky = 6 gives minY = Clamp(-3, 3, inf) = 3
            // and maxY = 723.
            float minY = Mathf.Clamp(transform.localPosition.y - ySky / 2.0f,ySky / 2.0f,Mathf.Infinity);
            float maxY = minY + 720.0f;
            // The int Range excludes its max, so only the first two entries of objectInSky are
            // used here, and the list needs at least two.
            int randomObject = Random.Range(0, 2);
            GameObject obj = objectInSky[randomObject];
            GameObject go = Instantiate(obj, Vector3.zero, obj.transform.rotation) as GameObject;
            go.transform.parent = this.transform;
            go.layer = gameObject.layer;
            go.transform.localScale = obj.transform.localScale * Random.Range(0.25f, 1f);
            go.transform.localPosition = new Vector3(Random.Range(-1000.0f, 1000.0f), Random.Range(minY, maxY), -20.0f);
            go.SetActive(true);
        }
    }

    void Update() {
        // Set in world space, so x and z are pinned to 0 and the background sinks as the camera
        // rises.
        transform.position = new Vector3(0,-cameraGame.transform.position.y * speedAscension,0);
        //A chaque ySky de hauteur je spawn une nouvelle texture
        if ( Mathf.Abs(transform.localPosition.y) > ySky * indexSky-20.0f) {
            indexSky++;

            GameObject newSky = Instantiate(sky, sky.transform.position, sky.transform.rotation) as GameObject;
            newSky.transform.parent = transform;
            newSky.transform.localScale = sky.transform.localScale;
            // x and z come from the copy's local pose after reparenting under this object; z is
            // offset by indexSky * zDecal, so each tile sits further along z than the last.
            newSky.transform.localPosition = new Vector3(newSky.transform.localPosition.x, ySky * indexSky, newSky.transform.localPosition.z + indexSky * zDecal);
        }


        if(TELhead != null) {

            if(TELactivated) {
                // Eases the head root toward 100 units above the current height in about 0.2 s, so
                // it keeps pace with the scrolling.
                TELheadroot.transform.localPosition = Vector3.SmoothDamp(TELheadroot.transform.localPosition, new Vector3(0, Mathf.Abs(transform.localPosition.y) + 100, 0), ref velocity, 0.2f);
            }
            else if(!TELactivated) {


                // Past ySky / 6 the intro fires once; below it the head only tilts.
                if(Mathf.Abs(transform.localPosition.y) >  ySky / 6.0f) {
                    TELactivated = true;
                    TELhead.transform.eulerAngles = Vector3.zero;
                    TELhead.GetComponent<UISpriteAnimation>().enabled = true;
                    TELhead.transform.parent.GetComponent<TweenPosition>().enabled = true;
                    TELhead.transform.parent.parent.GetComponent<TweenPosition>().enabled = true;
                    // Smoke spawns 50 units toward -z from the body, which is then hidden.
                    Instantiate(smokeEffect, TELbody.transform.position - Vector3.forward * 50.0f, smokeEffect.transform.rotation);
                    TELbody.SetActive(false);
                }
                else {
                    // Tilt grows linearly toward -15 degrees about z; e.g. at half of ySky / 6 the
                    // z angle is -7.5.
                    TELhead.transform.eulerAngles = - Vector3.forward * 15.0f *(Mathf.Abs(transform.localPosition.y) / (ySky / 6.0f)) ;
                }
            }

                
            
            
        }


        if (Time.time > lastObject + frequenceObjectInSky) {
            //On randomise un object a spawn, et on le construit
            lastObject = Time.time;
            // Uses the absolute height, e.g. |y| = 100 and ySky = 6 gives minY = 97 and maxY =
            // 1537.
            float minY = Mathf.Clamp(Mathf.Abs(transform.localPosition.y) - ySky / 2.0f, ySky / 2.0f, Mathf.Infinity);
            float maxY = minY + 1440.0f;
            GameObject obj = objectInSky[Random.Range(0, objectInSky.Count)];
            // && binds tighter than ||, so this means: any cloud, or a non-cloud only while
            // specialObject is empty.
            if(!obj.name.Contains("Cloud") && specialObject == null || obj.name.Contains("Cloud") ) {
                GameObject go = Instantiate(obj, Vector3.zero, obj.transform.rotation) as GameObject;
                go.transform.parent = this.transform;
                if(!obj.name.Contains("Cloud")) {
                    // Holding this reference blocks further non-cloud spawns.
                    specialObject = go;
                    go.transform.localScale = obj.transform.localScale;
                }
                else {
                    go.transform.localScale = obj.transform.localScale * Random.Range(0.25f, 1f); 
                }

                go.layer = gameObject.layer;
                // Timed objects all start at x = -1000, the left end of the premade range, at the
                // same z of -20.
                go.transform.localPosition = new Vector3(-1000.0f, Random.Range(minY, maxY), -20.0f);
                go.SetActive(true);
            }

        }
    }
}
