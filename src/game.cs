/*
 * Runs a tic-tac-toe round on a 3x3 string grid. Moves come from cell clicks through addXY and, in
 * Singleplayer mode, from a computer that plays as player 2. Each mark removes its cell from the
 * free-cell list. The mode's controller then checks for a line or a full board, updating texts,
 * buttons, sounds and the ad counter, or passes the turn. The computer waits a second behind
 * blockLayer, then plays the cell nextTurnWin finds or, failing that, a random free cell. Wins,
 * draws, losses and the highscore are read from PlayerPrefs on start and written back as they
 * change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class game : MonoBehaviour
{
    /// <summary>
    /// Shown over the board to stop clicks during the computer's pause and after a round ends;
    /// Reset hides it again.
    /// </summary>
    public GameObject blockLayer;
    public GameObject GewonnenTextObject;
    public GameObject TurnTextObject;
    public GameObject WeiterButton;
    public GameObject NeuButton;
    public GameObject NewRecordLayer;
    public Text GewonnenText;
    public Text TurnText;
    public Text PointsText;
    /// <summary>
    /// Running totals loaded from PlayerPrefs in Start and written back by the save methods; Points
    /// itself is stored only when savePoints copies it into Highscore.
    /// </summary>
    public int Wins;
    public int Draws;
    public int Loses;
    public int Points;
    public int Highscore;
    /// <summary>
    /// Cycles 1, 2, 0 in counterAdsFunction, once per finished round.
    /// </summary>
    public int counterAds;
    public Text WinsText;
    public Text DrawsText;
    public Text LoseText;
    /// <summary>
    /// Board indexed [x, y]: "" marks a free cell, "X" player 1 and "O" player 2. Elements stay
    /// null until resetArray fills them, and null cells never pass the string.Empty checks.
    /// </summary>
    public string[,] myarray = new string[3, 3];
    public int PlayerID = 1;
    /// <summary>
    /// Free cells as two-digit "xy" strings; only the first turnsLeftCounter entries are still
    /// free.
    /// </summary>
    public string[] turnsarray = new string[9];
    public int turnsLeftCounter = 9;
    /// <summary>
    /// Either 1 or 2; in Singleplayer, 2 is the computer.
    /// </summary>
    public int playerturn = 1;
    /// <summary>
    /// addXY runs a controller only for "Singleplayer" or "Multiplayer"; any other value places
    /// marks with no win check.
    /// </summary>
    public string Mode = "Singleplayer";
    /// <summary>
    /// Cell chosen by the last nextTurnWin call; left unchanged when that call finds nothing.
    /// </summary>
    public int nextTurnWinX;
    public int nextTurnWinY;

    private static game instance;

    public static game Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Keeps the first game to wake; a later one leaves Instance pointing at the first.
        if (instance == null)
            instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Cells must hold "" before any move, since every emptiness check compares with
        // string.Empty. PlayerPrefs.GetInt returns 0 for keys never saved.
        resetArray();
        Wins = PlayerPrefs.GetInt("Wins"); //Lädt gespeichertes Wins
        Loses = PlayerPrefs.GetInt("Loses"); //Lädt gespeichertes Loses
        Draws = PlayerPrefs.GetInt("Draws"); //Lädt gespeichertes Draws
        Highscore = PlayerPrefs.GetInt("Highscore"); //Lädt gespeichertes Highscore
        setStatsText(); //Schreibt die Stats aus den PlayerPrefs in den Stats Layer 
    }

    // Update is called once per frame
    void Update()
    {

    }

    //NEU LADEN BUTTON
    public void Reset()
    {
        // Points carry over between rounds; Reset does not clear them.
        PointsText.text = Points.ToString() + " Points";
        // The int upper bound is exclusive, so the opening player is 1 or 2 at random.
        playerturn = Random.Range(1, 3);
        resetArray();
        resetTurnsarray();
        turnsLeftCounter = 9;
        GewonnenTextObject.gameObject.SetActive(false);
        TurnText.text = "Player " + playerturn.ToString();
        // Opened before the computer's opening move, whose wait covers the board again.
        blockLayer.gameObject.SetActive(false);

        // The computer opens when it drew the first turn.
        if (playerturn == 2 && Mode == "Singleplayer")
        {
            StartCoroutine(waitAutoRules());
        }

        WeiterButton.gameObject.SetActive(false);
        NeuButton.gameObject.SetActive(false);
    }


    //AUSGELÖST VON RECHTECK BUTTONS WENN SPIELER KLICKT
    public void addXY(int x, int y)
    {
        // Both the board buttons and autoRules come here, so the computer's mark also goes through
        // the controller below.
        Debug.Log("addXY " + x + y);

        // Clicks on taken cells do nothing.
        if (myarray[x, y] == string.Empty)
        {
            Debug.Log("addXY != null");
            string newValue;
            if (playerturn == 1)
            { newValue = "X"; }
            else
            { newValue = "O"; }
            myarray[x, y] = newValue;
            // Removing the cell before the controller runs makes turnsLeftCounter reach 0 on the
            // ninth mark, which the draw branches test.
            fillTurnsarray(x, y);


            if (Mode == "Singleplayer")
            {
                ControllerSingleplayer();
            }
            if (Mode == "Multiplayer")
            {
                ControllerMultiplayer();
            }
        }
    }

    /// <summary>
    /// Flips between 1 and 2 and updates the turn label.
    /// </summary>
    public void changeTurn()
    {
        if (playerturn == 1)
        {
            playerturn = 2;
        }
        else
        {
            playerturn = 1;
        }
        TurnText.text = "Turn: Player " + playerturn.ToString();
    }
    public bool checkIfWin()
    {
        // Tests all eight lines without returning early. Each line needs a non-empty first cell,
        // so three blanks do not count. Example: [1,0], [1,1], [1,2] all "O" logs WIN 1 and
        // returns true.
        bool Result = false;

        for (int i = 0; i <= 2; i++)
        {
            if (myarray[i, 0] != string.Empty)
            {
                if (myarray[i, 0] == myarray[i, 1])
                {
                    if (myarray[i, 1] == myarray[i, 2])
                    {
                        Result = true;
                        Debug.Log("WIN 1");
                    }
                }
            }
        }

        for (int i = 0; i <= 2; i++)
        {
            if (myarray[0, i] != string.Empty)
            {
                if (myarray[0, i] == myarray[1, i])
                {
                    if (myarray[1, i] == myarray[2, i])
                    {
                        Result = true;
                        Debug.Log("WIN 2");
                    }
                }
            }
        }

        if (myarray[0, 0] != string.Empty)
        {
            if (myarray[0, 0] == myarray[1, 1])
            {
                if (myarray[1, 1] == myarray[2, 2])
                {
                    Result = true;
                    Debug.Log("WIN 3");
                }
            }
        }

        if (myarray[0, 2] != string.Empty)
        {
            if (myarray[0, 2] == myarray[1, 1])
            {
                if (myarray[1, 1] == myarray[2, 0])
                {
                    Result = true;
                    Debug.Log("WIN 4");
                }
            }
        }

        return Result;
    }

    //nicht null und in erster hälfte 2 gleich und 3ter anders 
    public bool nextTurnWin()
    {
        // Finds a line with two equal marks and a free third cell, storing that cell. A line of
        // the player to move returns at once, since playing it wins. An opponent's line is stored
        // while the scan goes on, so it ends on the last threat found, which the computer then
        // plays to block. Example: X on [0,0] and [0,1], [0,2] free, playerturn 2: [0,2] is stored
        // but not returned, and stays chosen unless a later line replaces it.
        bool Result = false;

        // For each x, the three checks take the gap at y=2, then y=0, then y=1.
        for (int i = 0; i <= 2; i++)
        {
            //00 01 02
            if (myarray[i, 0] != string.Empty)
            {
                if (myarray[i, 0] == myarray[i, 1])
                {
                    if (myarray[i, 2] == string.Empty)
                    {
                        Result = true;

                        nextTurnWinX = i;
                        nextTurnWinY = 2;

                        if (Result == true)
                        {
                            if (playerturn == 1 && myarray[i, 0] == "X" || playerturn == 2 && myarray[i, 0] == "O")
                            {
                                return Result;
                            }
                        }
                    }
                }
            }

            if (myarray[i, 1] != string.Empty)
            {
                if (myarray[i, 1] == myarray[i, 2])
                {
                    if (myarray[i, 0] == string.Empty)
                    {
                        Result = true;

                        nextTurnWinX = i;
                        nextTurnWinY = 0;

                        if (Result == true)
                        {
                            if (playerturn == 1 && myarray[i, 1] == "X" || playerturn == 2 && myarray[i, 1] == "O")
                            {
                                return Result;
                            }
                        }
                    }
                }
            }

            if (myarray[i, 0] != string.Empty)
            {
                if (myarray[i, 0] == myarray[i, 2])
                {
                    if (myarray[i, 1] == string.Empty)
                    {
                        Result = true;

                        nextTurnWinX = i;
                        nextTurnWinY = 1;

                        if (Result == true)
                        {
                            if (playerturn == 1 && myarray[i, 0] == "X" || playerturn == 2 && myarray[i, 0] == "O")
                            {
                                return Result;
                            }
                        }
                    }
                }
            }
        }



        // The same three gaps down each column y, with x varying.
        for (int i = 0; i <= 2; i++)
        {
            if (myarray[0, i] != string.Empty)
            {
                if (myarray[0, i] == myarray[1, i])
                {
                    if (myarray[2, i] == string.Empty)
                    {
                        Result = true;

                        nextTurnWinX = 2;
                        nextTurnWinY = i;

                        if (Result == true)
                        {
                            if (playerturn == 1 && myarray[0, i] == "X" || playerturn == 2 && myarray[0, i] == "O")
                            {
                                return Result;
                            }
                        }
                    }
                }
            }

            if (myarray[1, i] != string.Empty)
            {
                if (myarray[1, i] == myarray[2, i])
                {
                    if (myarray[0, i] == string.Empty)
                    {
                        Result = true;

                        nextTurnWinX = 0;
                        nextTurnWinY = i;

                        if (Result == true)
                        {
                            if (playerturn == 1 && myarray[1, i] == "X" || playerturn == 2 && myarray[1, i] == "O")
                            {
                                return Result;
                            }
                        }
                    }
                }
            }

            if (myarray[0, i] != string.Empty)
            {
                if (myarray[0, i] == myarray[2, i])
                {
                    if (myarray[1, i] == string.Empty)
                    {
                        Result = true;

                        nextTurnWinX = 1;
                        nextTurnWinY = i;

                        if (Result == true)
                        {
                            if (playerturn == 1 && myarray[0, i] == "X" || playerturn == 2 && myarray[0, i] == "O")
                            {
                                return Result;
                            }
                        }
                    }
                }
            }
        }

        // Diagonals: first the middle gap of each, then the two end gaps of the main diagonal,
        // then those of the other one.
        if (myarray[0, 0] != string.Empty)
        {
            if (myarray[0, 0] == myarray[2, 2])
            {
                if (myarray[1, 1] == string.Empty)
                {
                    Result = true;

                    nextTurnWinX = 1;
                    nextTurnWinY = 1;

                    if (Result == true)
                    {
                        if (playerturn == 1 && myarray[0, 0] == "X" || playerturn == 2 && myarray[0, 0] == "O")
                        {
                            return Result;
                        }
                    }
                }
            }
        }

        if (myarray[2, 0] != string.Empty)
        {
            if (myarray[2, 0] == myarray[0, 2])
            {
                if (myarray[1, 1] == string.Empty)
                {
                    Result = true;

                    nextTurnWinX = 1;
                    nextTurnWinY = 1;

                    if (Result == true)
                    {
                        if (playerturn == 1 && myarray[2, 0] == "X" || playerturn == 2 && myarray[2, 0] == "O")
                        {
                            return Result;
                        }
                    }
                }
            }
        }


        if (myarray[0, 0] != string.Empty)
        {
            if (myarray[0, 0] == myarray[1, 1])
            {
                if (myarray[2, 2] == string.Empty)
                {
                    Result = true;

                    nextTurnWinX = 2;
                    nextTurnWinY = 2;

                    if (Result == true)
                    {
                        if (playerturn == 1 && myarray[0, 0] == "X" || playerturn == 2 && myarray[0, 0] == "O")
                        {
                            return Result;
                        }
                    }
                }
            }
        }

        if (myarray[1, 1] != string.Empty)
        {
            if (myarray[1, 1] == myarray[2, 2])
            {
                if (myarray[0, 0] == string.Empty)
                {
                    Result = true;

                    nextTurnWinX = 0;
                    nextTurnWinY = 0;

                    if (Result == true)
                    {
                        if (playerturn == 1 && myarray[1, 1] == "X" || playerturn == 2 && myarray[1, 1] == "O")
                        {
                            return Result;
                        }
                    }
                }
            }
        }


        if (myarray[2, 0] != string.Empty)
        {
            if (myarray[2, 0] == myarray[1, 1])
            {
                if (myarray[0, 2] == string.Empty)
                {
                    Result = true;

                    nextTurnWinX = 0;
                    nextTurnWinY = 2;

                    if (Result == true)
                    {
                        if (playerturn == 1 && myarray[2, 0] == "X" || playerturn == 2 && myarray[2, 0] == "O")
                        {
                            return Result;
                        }
                    }
                }
            }
        }

        if (myarray[0, 2] != string.Empty)
        {
            if (myarray[0, 2] == myarray[1, 1])
            {
                if (myarray[2, 0] == string.Empty)
                {
                    Result = true;

                    nextTurnWinX = 2;
                    nextTurnWinY = 0;

                    if (Result == true)
                    {
                        if (playerturn == 1 && myarray[0, 2] == "X" || playerturn == 2 && myarray[0, 2] == "O")
                        {
                            return Result;
                        }
                    }
                }
            }
        }

        Debug.Log("Result= " + Result);
        Debug.Log("nextTurnWinX= " + nextTurnWinX + " nextTurnWinY= " + nextTurnWinY);

        return Result;
    }


    public void ControllerMultiplayer()
    {
        // In Multiplayer, no stats or points are saved; only texts, sound, the ad counter and the
        // board block change.
        if (checkIfWin())
        {
            Debug.Log("Spieler " + playerturn + " hat gewonnen");

            //gewonnen text
            GewonnenText.text = "Spieler " + playerturn + " hat gewonnen";
            GewonnenTextObject.gameObject.SetActive(true);

            //neu button
            NeuButton.gameObject.SetActive(true);

            AudioController.Instance.aWin();

            counterAdsFunction();

            // Covers the board so no marks can be placed until Reset.
            blockLayer.gameObject.SetActive(true);
        }
        else if (turnsLeftCounter == 0)
        {
            Debug.Log("Unentschieden");


            GewonnenText.text = "Draw!";
            GewonnenTextObject.gameObject.SetActive(true);


            //neu button
            NeuButton.gameObject.SetActive(true);

            AudioController.Instance.aFail();

            counterAdsFunction();

            blockLayer.gameObject.SetActive(true);
        }
        else
        {
            changeTurn();
        }
    }
    public void ControllerSingleplayer()
    {
        Debug.Log("Singleplayer Started");

        // playerturn is still the player who just moved, so 1 means the human won and 2 the
        // computer.
        if (checkIfWin())
        {
            Debug.Log("Player " + playerturn + " wins");

            //gewonnen text
            GewonnenText.text = "Player " + playerturn + " wins";
            GewonnenTextObject.gameObject.SetActive(true);

            counterAdsFunction();

            blockLayer.gameObject.SetActive(true);

            // A human win adds 100 and offers continuing with Points kept. A loss compares Points
            // with Highscore and offers only the new-game button.
            if (playerturn == 1)
            {
                //saveWins
                saveWins();
                points(100);

                //weiterButton
                WeiterButton.gameObject.SetActive(true);

                AudioController.Instance.aWin();
            }
            else
            {
                //saveLoses
                saveLoses();
                savePoints();

                //neu button
                NeuButton.gameObject.SetActive(true);

                AudioController.Instance.aFail();
            }
        }
        else if (turnsLeftCounter == 0)
        {
            Debug.Log("Draw");

            GewonnenText.text = "Draw!";
            GewonnenTextObject.gameObject.SetActive(true);

            //saveDraws
            saveDraws();
            // A draw adds 30 and also allows continuing.
            points(30);

            //weiterButton
            WeiterButton.gameObject.SetActive(true);

            AudioController.Instance.aFail();

            counterAdsFunction();

            blockLayer.gameObject.SetActive(true);
        }

        else
        {
            // After the human's move the turn passes to 2 and the computer is scheduled; after the
            // computer's move it returns to 1 and nothing is started.
            changeTurn();
            if (playerturn == 2)
            {
                StartCoroutine(waitAutoRules());
            }
        }

        // Refreshed on every call, so the label picks up points added above.
        PointsText.text = Points.ToString() + " Points";
    }

    IEnumerator waitAutoRules()
    {
        // Covers the board during the one-second pause so the human cannot place a mark in the
        // computer's turn.
        blockLayer.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        // Opened before the move, so the block set by a round the move finishes stays until Reset.
        blockLayer.gameObject.SetActive(false);
        autoRules();
        yield return new WaitForSeconds(0.1f);
    }

    public void autoRules()
    {
        // A stored cell is played only when nextTurnWin found one. It wins if the pair is the
        // computer's and blocks if it is the human's.
        if (nextTurnWin() && myarray[nextTurnWinX, nextTurnWinY] == string.Empty)
        {
            addXY(nextTurnWinX, nextTurnWinY);
            Debug.Log("NEXT TURN WIN");
            AudioController.Instance.aClick();

        }

        else
        {
            // Picks from the first turnsLeftCounter entries, which fillTurnsarray keeps as the
            // free cells. Example: "21" parses to x=2, y=1.
            int randomresult = Random.Range(0, turnsLeftCounter);
            string result = turnsarray[randomresult];
            int resultone = int.Parse(result.Substring(0, 1));
            int resulttwo = int.Parse(result.Substring(1));
            addXY(resultone, resulttwo);
        }
    }

    public void resetTurnsarray()
    {
        // Restores all nine cells in order as free.
        turnsarray[0] = "00";
        turnsarray[1] = "01";
        turnsarray[2] = "02";
        turnsarray[3] = "10";
        turnsarray[4] = "11";
        turnsarray[5] = "12";
        turnsarray[6] = "20";
        turnsarray[7] = "21";
        turnsarray[8] = "22";
    }

    public void fillTurnsarray(int x, int y)
    {
        // Finds the "xy" entry, blanks it and shifts later entries left by one, keeping free cells
        // packed at the front. The last slot keeps a stale copy, but it lies past the count.
        string cell = x.ToString() + y.ToString();
        // 10 means no entry matched. The counter below is lowered in either case. Example:
        // removing "11" from a full list moves "12".."22" to indices 4..7, and the count drops to
        // 8.
        int resultindex = 10;
        int i;
        for (i = 0; i <= 8; i++)
        {
            if (cell == turnsarray[i])
            {
                resultindex = i;
            }
        }
        if (resultindex != 10)
        {
            turnsarray[resultindex] = string.Empty;
            for (i = 0; resultindex + i < (turnsarray.Length - 1); i++)
            {
                turnsarray[resultindex + i] = turnsarray[resultindex + i + 1];
            }
        }
        else
        {
            Debug.Log("Resultindex hatte keinen Treffer");
        }

        turnsLeftCounter -= 1;
    }

    /// <summary>
    /// Each save method increments its counter, writes it to PlayerPrefs and refreshes the stats
    /// labels.
    /// </summary>
    public void saveWins()
    {
        Wins += 1;
        PlayerPrefs.SetInt("Wins", Wins);
        setStatsText();
    }

    public void saveDraws()
    {
        Draws += 1;
        PlayerPrefs.SetInt("Draws", Draws);
        setStatsText();
    }

    public void saveLoses()
    {
        Loses += 1;
        PlayerPrefs.SetInt("Loses", Loses);
        setStatsText();
    }

    public void points(int x)
    {
        Points += x;
    }

    public void savePoints()
    {
        // Stores Points only when it beats the stored Highscore, showing the record layer then.
        if (Points > Highscore)
        {
            Highscore = Points;
            PlayerPrefs.SetInt("Highscore", Points);
            NewRecordLayer.gameObject.SetActive(true);
        }
    }

    public void resetPoints()
    {
        Points = 0;
    }

    public void setStatsText()
    {
        WinsText.text = Wins.ToString();
        DrawsText.text = Draws.ToString();
        LoseText.text = Loses.ToString();
    }

    public void resetArray()
    {
        // Free cells are "" rather than null, which every check in this class expects.
        myarray[0, 0] = "";
        myarray[0, 1] = "";
        myarray[0, 2] = "";
        myarray[1, 0] = "";
        myarray[1, 1] = "";
        myarray[1, 2] = "";
        myarray[2, 0] = "";
        myarray[2, 1] = "";
        myarray[2, 2] = "";
    }

    public void counterAdsFunction()
    {
        // Counter goes 1, 2, 1, 2. On 1 it calls interstitialDestroyAndRequest on demo2.Instance;
        // on 2 it calls ShowInterstitialNow and resets to 0. One in two finished rounds ends with
        // the show call.
        counterAds += 1;

        if (counterAds == 2)
        {
            demo2.Instance.ShowInterstitialNow();
            counterAds = 0;
        }

        if (counterAds == 1)
        {
            demo2.Instance.interstitialDestroyAndRequest();
        }
    }

}
