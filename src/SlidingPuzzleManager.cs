/*
 * Runs a sliding tile puzzle on a photo, for one player or two side by side. Start picks the photo
 * and reference snapshot by grid size, builds the grid with the last cell empty, and shuffles it
 * by pairwise swaps. For two players it clones the whole board for player 2. While the game runs,
 * touch and mouse drags move a tile onto the adjacent empty cell and swap the two actualPlace
 * values. Each move may tilt the board in single player and then checks for a winner. objectMove
 * and roll gate input; tween callbacks and the roll routines set and clear them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SlidingPuzzleManager : MonoBehaviour {
    public Camera UICamera;
    /// <summary>
    /// Prefabs indexed by soundTypeTaquin; playSound instantiates one.
    /// </summary>
    public UnityEngine.GameObject[] sound;
    public enum soundTypeTaquin { HAPPY, HURRY, BAD};
    public float lastSound =0;
    public GameObject positionP1Multi;
    public GameObject positionP2Multi;



    public List<Texture2D> listPhoto;
    private Texture2D currentPhoto;

    //Pour le board multi seulement
    public Texture2D boardP2;

    /// <summary>
    /// Player 1's non-empty cards in creation order, so index equals realPlace, followed by every
    /// card of player 2's board including its empty cell.
    /// </summary>
    public List<SlidingCard> cardInstanciate;



    public UISprite model;

    /// <summary>
    /// These three arrays are indexed by difficulty: columns, rows, and percent chance of a roll
    /// after a move.
    /// </summary>
    public int[] numberCaseHorizontal;
    public int[] numberCaseVertical;
    public int[] chanceBeingRolled;

    private int sizeX;
    private int sizeY;

    public GameObject defaultTaquinObject;
    public UIGrid grid; //For the whole Grid

    public float maxSizePixelX = 700.0f;
    public float maxSizePixelY = 500.0f;
    public Vector3 rescaleMulti;


    // Inclining Code
    public GameObject pivotTab;
    /// <summary>
    /// Bounds for the random initial force given to RotateDrag; half the minimum also becomes its
    /// drag per second.
    /// </summary>
    public float maxForceRotation;
    public float minForceRotation;
    /// <summary>
    /// Seconds the board is left spinning before rollBack levels it.
    /// </summary>
    public float timePivoted;


    public AnimOulala animOulala;

    private Ray ray = new Ray();
    private RaycastHit hit = new RaycastHit();
    /// <summary>
    /// Raycasts only hit the Player1Object layer.
    /// </summary>
    private int taquinObjectMask;

    /// <summary>
    /// Card each finger id last touched, used as the source of that finger's drag.
    /// </summary>
    private Dictionary<int, SlidingCard> rayLink;
    private SlidingCard selected;
    /// <summary>
    /// True from the start of a tile tween until moveComplete; blocks input and delays rolls.
    /// </summary>
    private bool objectMove = false;
    /// <summary>
    /// True while the board is tilting or levelling; blocks input.
    /// </summary>
    private bool roll = false;

    public float speedTween;
    public iTween.EaseType typeTransition = iTween.EaseType.easeInOutQuart;

    private bool gameStarted = false;
    private bool gamePaused = false;


    /// <summary>
    /// First player to finish; disableWinnerCards acts only while this is 0.
    /// </summary>
    private int winner = 0;


    [HideInInspector]
    public string snapshotID;

    void Start() {
        // Range(1,4) on ints yields 1 to 3, so the clamp never changes it; e.g. a 3 by 3 grid and
        // a draw of 2 gives taquin_3x3_2 and snapshot_3x3_2.
        string snapName = numberCaseHorizontal[(int) GameManager.instance.difficulty] + "x" + numberCaseVertical[(int) GameManager.instance.difficulty] + "_" + Mathf.Clamp( Random.Range(1,4) ,1,3);
        setPhoto("taquin_" + snapName);
        setSnapshot("snapshot_" + snapName);
        ray = new Ray();
        rayLink = new Dictionary<int, SlidingCard>();
        taquinObjectMask = 1 << LayerMask.NameToLayer("Player1Object");
        sizeX = numberCaseHorizontal[ (int) GameManager.instance.difficulty];
        sizeY = numberCaseVertical[(int)GameManager.instance.difficulty];
        // Board size is split evenly, e.g. 700 / 4 = 175 per column.
        grid.cellWidth = maxSizePixelX / sizeX;
        grid.cellHeight = maxSizePixelY / sizeY;
        grid.maxPerLine = sizeX;

        
        // Running cell index in row-major order, used for both realPlace and actualPlace.
        int caseActuel = 0;
        cardInstanciate = new List<SlidingCard>();
        List<int> listPlace = new List<int>();
        for (int y = 0; y < sizeY; y++) {
            for (int x = 0; x < sizeX; x++) {
                // Every cell but the bottom-right one gets a photo tile.
                if (y != sizeY - 1 || x != sizeX - 1) {
                    GameObject caseTaquin = Instantiate(defaultTaquinObject, transform.position, transform.rotation) as GameObject;
                    caseTaquin.transform.parent = grid.transform;
                    caseTaquin.transform.localScale = new Vector3(maxSizePixelX / sizeX, maxSizePixelY / sizeY, 1);
                    SlidingCard slideCard = caseTaquin.GetComponent< SlidingCard>();
                    slideCard.realPlace = caseActuel;
                    slideCard.actualPlace = caseActuel;
                    slideCard.player = 1 ;
                    slideCard.caseObject.renderer.material.mainTexture = currentPhoto;
                    // Maps one cell's slice of the photo; e.g. on a 4 by 4 grid, cell x = 1, y = 0
                    // gets offset (0.25, -0.25) and scale 0.25.
                    slideCard.caseObject.renderer.material.mainTextureOffset = new Vector2( x * (1.0f / sizeX)  , -y * (1.0f / sizeY) - 1.0f / sizeY);
                    slideCard.caseObject.renderer.material.mainTextureScale = new Vector2(1.0f / sizeX, 1.0f / sizeY);

                    cardInstanciate.Add( caseTaquin.GetComponent<SlidingCard>());
                    listPlace.Add(caseActuel);

                    slideCard.actualPlace = caseActuel;

                    caseTaquin.name = Tooltip.convertNumberToLetter(caseActuel);
                    caseActuel++;
                }
                else {
                    
                    GameObject caseTaquin = Instantiate(defaultTaquinObject, transform.position, transform.rotation) as GameObject;
                    caseTaquin.transform.parent = grid.transform;
                    caseTaquin.transform.localScale = new Vector3(maxSizePixelX / sizeX, maxSizePixelY / sizeY, 1);
                    SlidingCard slideCard = caseTaquin.GetComponent< SlidingCard>();

                    // The empty cell takes index sizeX * sizeY - 1 and is added to neither
                    // cardInstanciate nor listPlace.
                    slideCard.realPlace = caseActuel;
                    slideCard.actualPlace = caseActuel;
                    slideCard.caseObject.SetActive(false);
                    slideCard.effect.SetActive(false);
                    slideCard.isEmpty = true;
                    caseTaquin.name = "zzzzz";
                }
            }
        }

        // Cells are laid out first, so the shuffle swaps real positions.
        grid.Reposition();
        bool toMake = false;
        int number = 0;
        // Each round removes two random places and swaps those cards' positions and actualPlace.
        // Even rounds need more than 3 places left and odd rounds more than 1. E.g. 8 tiles: four
        // swaps use all 8 places, then round 4 finds 0 and stops; with 15 tiles six swaps run and
        // 3 places stay untouched.
        while (toMake == false ) {
            if ((number % 2 == 0 && listPlace.Count > 3) || ( number % 2 == 1 && listPlace.Count > 1)) {
                int firstCase = Mathf.Clamp(Random.Range(0, listPlace.Count), 0, listPlace.Count - 1);
                // Values in listPlace are card indices into cardInstanciate, since both were
                // filled in the same order.
                int secondCase = listPlace[firstCase];

                listPlace.RemoveAt(firstCase);
                
                int caseSwap = Mathf.Clamp(Random.Range(0, listPlace.Count), 0, listPlace.Count - 1);
               int firstCaseSwap = listPlace[caseSwap];

               listPlace.RemoveAt(caseSwap);
               Debug.Log("swap " + secondCase + " to " + firstCaseSwap);
               Vector3 posSecond = cardInstanciate[secondCase].transform.position;
               cardInstanciate[secondCase].transform.position = cardInstanciate[firstCaseSwap].transform.position;
               cardInstanciate[firstCaseSwap].transform.position = posSecond;

               // actualPlace is swapped along with the transforms, so each card's place tracks
               // where it now sits.
               int secondPlace = cardInstanciate[secondCase].actualPlace;
               cardInstanciate[secondCase].actualPlace = cardInstanciate[firstCaseSwap].actualPlace;
               cardInstanciate[firstCaseSwap].actualPlace = secondPlace;
               number++;
            }
            else {
                toMake = true;
            }
        }

        if (GameManager.instance.numberOfPlayer > 1) {
            // Clones the grid's parent board after the shuffle; its cards are tagged as player 2
            // and appended to cardInstanciate.
            GameObject RightBoard = Instantiate(grid.transform.parent.gameObject, grid.transform.parent.position, grid.transform.parent.rotation) as GameObject;
            Transform rightGrid = RightBoard.transform.Find("Grid");
            for (int i = 0; i < rightGrid.transform.childCount; i++) {
                rightGrid.GetChild(i).GetComponent<SlidingCard>().player = 2;
                cardInstanciate.Add(rightGrid.GetChild(i).GetComponent<SlidingCard>());
            }
            rightGrid.GetComponent<UIGrid>().enabled = false;
            // Both boards go under the anchors' parents, take rescaleMulti, then move to the
            // anchor positions.
            grid.transform.parent.parent = positionP1Multi.transform.parent;
            RightBoard.transform.parent = positionP2Multi.transform.parent;

            grid.transform.parent.localScale = rescaleMulti;
            RightBoard.transform.localScale = rescaleMulti;

            grid.transform.parent.position = positionP1Multi.transform.position;
            RightBoard.transform.position = positionP2Multi.transform.position;

            // Only the copy's background texture changes.
            RightBoard.transform.FindChild("Background").renderer.material.mainTexture = boardP2;
        }
        

        // Removed again in OnDestroy.
        Events.instance.GameStartEvent += onGameStart;
        Events.instance.GameStopEvent += onGameStop;
        Events.instance.GamePauseEvent += onGamePaused;
    }


    private void OnDestroy()
    {
        Events.instance.GameStartEvent -= onGameStart;
        Events.instance.GameStopEvent -= onGameStop;
        Events.instance.GamePauseEvent -= onGamePaused;
    }

    void onGameStart() {
        gameStarted = true;
        ScoreManager.instance.startTimer();
    }

    void onGameStop() {
        gameStarted = false;
    }

    void onGamePaused() {
        // Pause and resume share one event, so each call toggles.
        gamePaused = !gamePaused;
    }


    void Update() {
        // Input is read only while started, not paused, with no tile tweening and no roll in
        // progress.
        if(!objectMove && !roll && gameStarted && !gamePaused) {
            updateTouches();
            updateMouseDebug();
        }
    }

    void updateTouches() {
        // Each finger drags separately. Sliding onto a different card moves the remembered card
        // when the new one is the adjacent empty cell; otherwise that finger re-targets to the new
        // card.
        foreach (Touch touch in Input.touches) {

            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {

                ray = UICamera.ScreenPointToRay(touch.position);


                if(Physics.Raycast(ray, out hit, 10000f, taquinObjectMask)) {
                    SlidingCard script = hit.collider.gameObject.GetComponent<SlidingCard>();
                    if (!rayLink.ContainsKey(touch.fingerId)) {
                        rayLink.Add(touch.fingerId, script);
                    }
                    else if (rayLink[touch.fingerId] != script) {
                        // isClose takes the empty cell's place first.
                        if (script.isEmpty && isClose(script.actualPlace, rayLink[touch.fingerId].actualPlace)) {
                            // Both cards tween to each other's spots and their actualPlace values
                            // swap.
                            Vector3 last = script.transform.position;
                            moveCaseTo(script.gameObject, rayLink[touch.fingerId].transform.position);
                            moveCaseTo(rayLink[touch.fingerId].gameObject, last);

                            int place = script.actualPlace;
                            script.actualPlace = rayLink[touch.fingerId].actualPlace;
                            rayLink[touch.fingerId].actualPlace = place;
                            // The board only rolls in single player.
                            if (GameManager.instance.numberOfPlayer < 2) {
                                rollBoard();
                                
                            }

                            // A winner triggers the winner event, locks that player's cards once
                            // and stops the game; the second check stops it again when every card
                            // is home.
                            int playerCompleted = getPlayerCompleted();
                            if (playerCompleted > 0) {
                                Events.instance.FireWinnerEvent(playerCompleted);
                                disableWinnerCards(playerCompleted);
                                Events.instance.FireGameStopEvent();
                            }
                            if (isEveryoneCompleted()) {
                                Events.instance.FireGameStopEvent();
                            }

    
                        }
                        else {
                            rayLink[touch.fingerId] = script;
                        }

                    }
                }
                else {
                    // Moving off every tile drops the finger's drag source.
                    if (rayLink.ContainsKey(touch.fingerId)) {
                        rayLink.Remove(touch.fingerId);
                    }
                }
            }
            else {
                // Lifted or cancelled fingers release their drag source.
                if (rayLink.ContainsKey(touch.fingerId)) {
                    rayLink.Remove(touch.fingerId);
                }
            }
        }
    }

    /// <summary>
    /// Same drag rules with the left mouse button and one selected card, plus sounds: HAPPY when
    /// the moved tile lands home, otherwise a 10% chance of HURRY.
    /// </summary>
    void updateMouseDebug() {
        if(Input.GetMouseButton(0)) {
            ray = UICamera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 10000f, taquinObjectMask)) {
                SlidingCard script = hit.collider.gameObject.GetComponent<SlidingCard>();
                if (selected == null) {
                    selected = script;
                }
                else if (selected != script) {
                    if (script.isEmpty && isClose(script.actualPlace, selected.actualPlace)) {
                        Vector3 last = script.transform.position;
                        moveCaseTo(script.gameObject, selected.transform.position);
                        moveCaseTo(selected.gameObject, last);

                        int place = script.actualPlace;
                        script.actualPlace = selected.actualPlace;
                        selected.actualPlace = place;


                        if (selected.actualPlace == selected.realPlace) {
                            playSound(soundTypeTaquin.HAPPY);
                        }
                        else if (UnityEngine.Random.Range(0.0f, 100.0f) < 10.0f) {
                            playSound(soundTypeTaquin.HURRY);
                        }

                        if (GameManager.instance.numberOfPlayer < 2) {
                            rollBoard();

                            
                        }
                        int playerCompleted = getPlayerCompleted();
                        if (playerCompleted > 0) {
                            // The 2 s gap in playSound can swallow this if HAPPY just played for
                            // the move.
                            playSound(soundTypeTaquin.HAPPY);
                            Events.instance.FireWinnerEvent(playerCompleted);
                            disableWinnerCards(playerCompleted);
                            Events.instance.FireGameStopEvent();
                        }
                        if (isEveryoneCompleted()) {
                            Events.instance.FireGameStopEvent();
                        }

                    }
                    else {
                        selected = script;
                    }

                }
            }
            else {
                // Leaving the tiles or releasing the button clears the selection.
                selected = null;
            }
        }
        else {
            selected = null;
        }
    }

    void setPhoto(string id) {
        // currentPhoto becomes null when no texture has this name.
        currentPhoto = listPhoto.FirstOrDefault(c => c.name == id);
    }

    void setSnapshot(string id) {
        snapshotID = id;
        model.spriteName = id;
    }

    /// <summary>
    /// Adjacency in a row-major grid. A horizontal step of 1 must stay in one row: with sizeX 3,
    /// empty 2 and selected 3 is rejected, since 2 % 3 = 2 is the last column.
    /// </summary>
    bool isClose(int emptyplace, int selectedPlace) {
        if(emptyplace == selectedPlace - 1) {
            return emptyplace % sizeX != sizeX - 1;
        }
        else if(emptyplace == selectedPlace + 1) {
            // Empty right of the selection must not be in column 0, e.g. empty 3 and selected 2
            // with sizeX 3 is rejected.
            return emptyplace % sizeX != 0;
        }
        else {
            // Vertical neighbours share a column and differ by exactly sizeX.
            if(emptyplace % sizeX == selectedPlace % sizeX ) {
                return (emptyplace == selectedPlace - sizeX) || (emptyplace == selectedPlace + sizeX);
            }
            else {
                return false;
            }
        }

    }


    /// <summary>
    /// Returns the first player (1-based) whose cards all sit on their realPlace, or 0 if no one
    /// has finished.
    /// </summary>
    int getPlayerCompleted() {
        for(int i = 1; i <= GameManager.instance.numberOfPlayer; i++) {
            bool hasMisplacedCard = false;
            // A player with no cards in the list has none misplaced and is returned; player 1's
            // empty cell is not in the list and is never checked.
            IEnumerable<SlidingCard> selectedCard = cardInstanciate.Where(c => c.player == i);
            foreach(var item in selectedCard) {
                if(item.actualPlace != item.realPlace) {
                    hasMisplacedCard = true;
                }
            }
            if(!hasMisplacedCard) {
                return i;
            }
        }
        return 0;
    }

    bool isEveryoneCompleted() {
        // Covers every board, so with two players both must be solved.
        foreach (SlidingCard card in cardInstanciate) {
            if (card.actualPlace != card.realPlace) { 
                return false;
            }
        }
        return true;

    }
    /// <summary>
    /// Only the first winner's cards lose their colliders, which takes them out of raycasts; later
    /// calls do nothing.
    /// </summary>
    void disableWinnerCards(int playerNumber) {
        if(winner == 0) {
            IEnumerable< GameObject> selectedCard = cardInstanciate.Where(c => c.player == playerNumber).Select( c => c.gameObject);
            foreach (var item in selectedCard) {
                item.GetComponent<Collider>().enabled = false;
            }
            winner = playerNumber;
        }
    }

    public void rollBoard() {
        StartCoroutine(rollBoardRoutine());
    }

    //Quand une case est déplacé, c'est qu'il faut maintenant faire tournailler le tableau a proba X
    public IEnumerator rollBoardRoutine() {
        while(objectMove) {
            yield return 0;
        }

        RotateDrag rot = pivotTab.GetComponent<RotateDrag>();
        if(Vector3.Distance(pivotTab.transform.eulerAngles,Vector3.zero) <= 0.1f &&  UnityEngine.Random.Range(0.0f, 100.0f) < chanceBeingRolled[(int)GameManager.instance.difficulty] ) {
            playSound(soundTypeTaquin.BAD);
            inRoll();
            animOulala.gameObject.SetActive(true);

            yield return 0;

            while(!animOulala.animOulalaFinished) {
                yield return 0;
            }

            rot.initialForce = UnityEngine.Random.Range(minForceRotation, maxForceRotation);
            // e.g. a minimum force of 100 gives a drag of 50 per second.
            rot.dragPerSecond = minForceRotation / 2.0f;
            rot.enabled = true;
            StartCoroutine(rollBack());

        }
        // When no roll started and RotateDrag is already disabled, this ends at once and outRoll
        // runs.
        while (rot.enabled) {
            yield return 0;
        }

        outRoll();


    }

    //Methode appele a commencer le rool board
    public void inRoll() {
        Debug.Log("Who's invoked me");
        // Clearing the drag sources means a drag in progress cannot complete a move after input
        // resumes.
        rayLink.Clear();
        selected = null;
        roll = true;
    }

    //a la fin
    public void outRoll() {
        roll = false;
    }

    //le tableau se remet a plat
    public IEnumerator rollBack() {
        // After timePivoted seconds and any tile tween, input is blocked and the pivot eases back
        // to zero over 0.5 s; iTween calls outRoll on completion.
        yield return new WaitForSeconds(timePivoted);
        while(objectMove) {
            yield return 0;
        }

        inRoll();

        // A levelling tween with this name that is already running is stopped first.
        iTween.StopByName( pivotTab,"pivotBack");
        Hashtable ht = new Hashtable();
        ht.Add("name", "pivotBack");
        ht.Add("time", 0.5f);
        ht.Add("rotation", Vector3.zero);
        ht.Add("easeType", iTween.EaseType.easeInOutBack);
        ht.Add("oncomplete", "outRoll");
        ht.Add("oncompletetarget", gameObject);
        iTween.RotateTo(pivotTab, ht);
    }




    /// <summary>
    /// Sets objectMove as each tween starts; moveComplete clears it when the first tween ends, and
    /// both tweens use speedTween.
    /// </summary>
    void moveCaseTo(GameObject taquinCard, Vector3 posArrive) {
        Hashtable h = new Hashtable();
        h.Add("time", speedTween);
        h.Add("easetype", typeTransition);
        h.Add("position", posArrive);
        h.Add("oncomplete", "moveComplete");
        h.Add("oncompletetarget", gameObject);

        iTween.MoveTo(taquinCard, h);
        objectMove = true;

    }

    public void moveComplete() {
        objectMove = false;
        
    }
    public void playSound(soundTypeTaquin type) {
        // Sounds within 2 s of the last one are dropped, not queued.
        if(Time.time - lastSound > 2.0f) {
            Instantiate(sound[(int)type]);
            lastSound = Time.time;
        }
        
    }
}
