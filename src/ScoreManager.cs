/*
 * Keeps score, lives and combos per player, driven by events: life, combo and score events update
 * that player's ScoreStruct and fire a UI refresh. Players are numbered from 1, and Start builds
 * one ScoreStruct per player from GameManager's count. Update ends a combo once timeForCombo
 * passes without a gain. It also times the round against timeGame from startTimer and turns the
 * final score or time into a medal through the goals list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-player counters; combo is the running streak and bestCombo the longest streak closed so far.
/// </summary>
public class ScoreStruct
{
    public int life;
    public int combo = 0;

    public int bestCombo = 0;

    public int score = 0;
    public float startTimeCombo = 0;
    public ScoreStruct(int lifeAtStart)
    {
        life = lifeAtStart;
    }

    /// <summary>
    /// Closes the current streak: keeps it if it beats the record, then resets it; e.g. combo 5
    /// over bestCombo 3 leaves bestCombo 5 and combo 0.
    /// </summary>
    public void addBestCombo()
    {
        if (bestCombo < combo)
            bestCombo = combo;
        combo = 0;
    }
}

public class ScoreManager : MonoBehaviour
{
    public enum GoalType { SCORE = 0, SECONDS = 1, SCORENEG = 2 };
    public enum Medal { GOLD = 0, SILVER = 1, BRONZE = 2, NONE=3 };

    #region singleton
    private static ScoreManager mInst;
    public static ScoreManager instance { get { return mInst; } } //retourne l'instance

    void Awake()
    {
        if (mInst == null) mInst = this; //si je suis le seul je m'instancie
    }
    #endregion

    public int lifeAtStart;

    public ScoreStruct[] scorePlayer;

    public float timeGame;

    [HideInInspector]
    public float startTime;

    public float timeForCombo;

    public GoalType goalType;
    public List<int> goals;

    void Start()
    {
        scorePlayer = new ScoreStruct[GameManager.instance.numberOfPlayer];
        for (int i = 0; i < scorePlayer.Length; i++)
        {
            scorePlayer[i] = new ScoreStruct(lifeAtStart);
        }
        Events.instance.LifeLostEvent += new Events.LifeLostHandler(loseLife);
        Events.instance.ComboBreakerEvent += new Events.ComboBreakerHandler(breakCombo);
        Events.instance.ComboGainEvent += new Events.ComboGainHandler(gainCombo);
        Events.instance.ScoreGainEvent += new Events.ScoreGainHandler(addScore);

        ScoreUI.instance.refresh();
    }

    void OnDestroy()
    {
        Events.instance.LifeLostEvent -= new Events.LifeLostHandler(loseLife);
        Events.instance.ComboBreakerEvent -= new Events.ComboBreakerHandler(breakCombo);
        Events.instance.ComboGainEvent -= new Events.ComboGainHandler(gainCombo);
        Events.instance.ScoreGainEvent -= new Events.ScoreGainHandler(addScore);
    }

    void Update()
    {
        //temps écouler (défini dans le inspector) < temp actuel - temps du début du combo donc le temps de combo sera toujours différent
        if (timeForCombo > 0)
        {
            // A combo ends once timeForCombo seconds pass since its last gain; e.g. a gain at 10 s
            // with timeForCombo 3 breaks on the first frame after 13 s.
            if(getPlayerScore(1).combo > 0 && Time.time > getPlayerScore(1).startTimeCombo + timeForCombo)
                Events.instance.FireComboBreakerEvent(1);
            // Player 2 is null-checked because a solo game has only one ScoreStruct; player 1 is
            // read without a check, so at least one player is expected.
            if(getPlayerScore(2)!= null && getPlayerScore(2).combo > 0 && Time.time > getPlayerScore(2).startTimeCombo + timeForCombo)
                Events.instance.FireComboBreakerEvent(2);
        }
    }

    public void loseLife(int playerNumber)
    {
        Debug.Log("Life lost");
        getPlayerScore(playerNumber).life--;
        Events.instance.FireRefreshUIEvent();
    }

    public bool isPlayerDead(int player)
    {
        return getPlayerScore(player).life <= 0;
    }

    public bool isEveryoneDead()
    {
        for (int i = 1; i <= scorePlayer.Length; i++)
        {
            if (getPlayerScore(i).life > 0)
                return false;
        }
        return true;
    }

    public void gainCombo(int valueCombo, int playerNumber)
    {
        
        getPlayerScore(playerNumber).combo += valueCombo;
        getPlayerScore(playerNumber).startTimeCombo = Time.time;
        Events.instance.FireRefreshUIEvent();
    }

    public void breakCombo(int playerNumber)
    {
        Debug.Log("Combo break : " + getPlayerScore(playerNumber).combo);
        getPlayerScore(playerNumber).addBestCombo();
        
        Events.instance.FireRefreshUIEvent();
    }

    public void addScore(int scoreValue, int playerNumber)
    {
        getPlayerScore(playerNumber).score += scoreValue;
        Events.instance.FireRefreshUIEvent();
    }

    public void startTimer()
    {
        startTime = Time.time;
    }

    public float getTimeLeft()
    {
        // Seconds between now and the end of the round, made positive: with timeGame 60, 45 s in
        // gives 15, and 70 s in gives 10.
        return Mathf.Abs( timeGame - (Time.time - startTime) );

    }

    public float getTimeComboLeftRatio(int playerNumber)
    {
        // 1 right after a gain, falling linearly to 0 when the combo expires; e.g. timeForCombo 4
        // with 1 s elapsed gives 0.75. It goes negative past expiry.
        return 1f - (Time.time - getPlayerScore(playerNumber).startTimeCombo)/timeForCombo;
    }
    #region TIME
    public bool isTimeOver()
    {
        return timeGame - (Time.time - startTime) <= 0;

    }
    #endregion

    public int getBestPlayerScore()
    {
        int winner = 0;
        // Starting below zero lets a score of 0 win, and the strict comparison gives ties to the
        // lower player number. The result is a 1-based player number, or 0 with no players.
        int scoreHigh = -1;
        for (int i = 1; i <= scorePlayer.Length; i++)
        {
            if (getPlayerScore(i).score > scoreHigh)
            {
                winner = i;
                scoreHigh = getPlayerScore(i).score;
            }   
        }
        return winner;
    }

    public ScoreStruct getPlayerScore(int playerNumber)
    {
        // playerNumber is 1-based; a number above the player count yields null instead of an index
        // error.
        if (scorePlayer.Length >= playerNumber)
            return scorePlayer[playerNumber-1] ;
        return null;
    }

    #region GOAL

    public int getGoalMedal(Medal medalRank)
    {
        return goals[(int)medalRank];
    }

    public int getMin(List<int> listToSearch)
    {
        int valueMin = listToSearch[0];
        for (int i = 0; i < listToSearch.Count; i++)
        {
            if (listToSearch[i] < valueMin)
                valueMin = listToSearch[i];
        }
        return valueMin;
    }

    public Medal getMedal()
    {
        switch (goalType)
        {
            case GoalType.SCORE:
                int valueMedalScore = getPlayerScore(1).score; //à changer pour le multi
                if (goals[0] <= valueMedalScore)
                    return Medal.GOLD;
                // With goals ordered high to low, e.g. [100, 50, 20], the medal is one past the
                // index of the smallest goal still above the score: 60 finds 100 at index 0,
                // giving SILVER; 30 finds 50, giving BRONZE; 10 finds 20, giving NONE.
                return (Medal)(goals.IndexOf(getMin(goals.FindAll(c => c > valueMedalScore))) + 1);

            case GoalType.SECONDS:
                int valueMedalSeconds = (int)getTimeLeft();
                if (goals[goals.Count - 1] < valueMedalSeconds)
                    return Medal.NONE;
                // Here lower is better: with goals [30, 60, 90], the medal is the index of the
                // smallest goal at or above the time, so 45 finds 60 for SILVER and 20 finds 30
                // for GOLD, while anything over 90 returns NONE above.
                return (Medal)(goals.IndexOf(getMin(goals.FindAll(c => c >= valueMedalSeconds))));

            case GoalType.SCORENEG:
                int valueMedalScoreNeg = getPlayerScore(1).score; //à changer pour le multi
                if (goals[goals.Count - 1] < valueMedalScoreNeg)
                    return Medal.NONE;
                return (Medal)(goals.IndexOf(getMin(goals.FindAll(c => c >= valueMedalScoreNeg))));

            default:
                return Medal.NONE;
        }
    }

    public string getMedalGoalToString(Medal medal)
    {
        switch (goalType)
        {
            case GoalType.SCORE:
                if (medal == Medal.GOLD)
                    return "--";
                // Shows the goal of the next better medal, e.g. the GOLD goal at index 0 for
                // SILVER; GOLD has nothing above it.
                return getGoalMedal(medal-1).ToString();
            case GoalType.SECONDS:
                if (medal == Medal.NONE)
                    return "--";
                return Tooltip.convetTimeToString( getGoalMedal(medal) );
            case GoalType.SCORENEG:
                if (medal == Medal.NONE)
                    return "--";
                return getGoalMedal(medal).ToString();
            default:
                return "--";
        }
    }
    #endregion
}
