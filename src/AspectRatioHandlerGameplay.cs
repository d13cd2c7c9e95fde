/*
 * When the screen is narrower than 16:9, moves the gameplay UI vertically and stretches a
 * background quad so the layout fits; at 16:9 or wider nothing changes. Start reads the Canvas
 * height once and places each named element at a fixed fraction of that height, measured up from
 * the bottom edge. It also stores a quad texture width on the PublicVariables component and
 * rescales the Quad to the screen's shape. Each object it looks up by name must exist in the
 * active scene when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AspectRatioHandlerGameplay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Both casts are needed, or integer division would truncate: a 1024x768 screen gives 1.333
        // rather than 1.
        float myAspectRatio = (float)Screen.width / (float)Screen.height;
        //default
        float pauseButtonYPos = 0.949f;
        // Each value is a fraction of the canvas height counted up from the bottom, so 0.949 sits
        // near the top and the others near the bottom.
        float endTurnButtonYPos = 0.081f;
        float muteMusicYPos = 0.0489f;
        float muteSoundYPos = 0.0489f;
        float dice8BS_YPos = 0.0556f;
        float turnReminderYPos = 0.0556f;
        float diceRollResult8BS_YPos = 0.0556f;
        // Only narrower screens such as 4:3 (1.333 < 1.778) enter this branch.
        if (myAspectRatio < 16f / 9f)
        {
            // Read once, before anything moves, and reused for every element below.
            float untouchedCanvasHeight = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.height;
            RectTransform pauseAnchorElement = GameObject.Find("PauseButton").GetComponent<RectTransform>();
            // localPosition is relative to the canvas centre, so subtracting half the height turns
            // a bottom-based fraction into a centred offset: with a height of 720, 720 * 0.949 -
            // 360 = 323.28.
            pauseAnchorElement.localPosition = new Vector3(pauseAnchorElement.localPosition.x, untouchedCanvasHeight * pauseButtonYPos - untouchedCanvasHeight / 2, 0);
            RectTransform anchorElement = GameObject.Find("EndTurnButton2").GetComponent<RectTransform>();
            anchorElement.localPosition = new Vector3(anchorElement.localPosition.x, untouchedCanvasHeight * endTurnButtonYPos - untouchedCanvasHeight / 2, 0);
            RectTransform muteMusic = GameObject.Find("MuteMusic").GetComponent<RectTransform>();
            muteMusic.localPosition = new Vector3(muteMusic.localPosition.x, untouchedCanvasHeight * muteMusicYPos - untouchedCanvasHeight / 2, 0);
            RectTransform muteSound = GameObject.Find("MuteSound").GetComponent<RectTransform>();
            muteSound.localPosition = new Vector3(muteSound.localPosition.x, untouchedCanvasHeight * muteSoundYPos - untouchedCanvasHeight / 2, 0);
            //BattleText
            RectTransform battleText = GameObject.Find("BattleText").GetComponent<RectTransform>();
            // BattleText uses the dice8BS_YPos fraction.
            battleText.localPosition = new Vector3(battleText.localPosition.x, untouchedCanvasHeight * dice8BS_YPos - untouchedCanvasHeight / 2, 0);
            //TurnReminderMessage
            RectTransform turnReminder = GameObject.Find("TurnReminder").GetComponent<RectTransform>();
            turnReminder.localPosition = new Vector3(turnReminder.localPosition.x, untouchedCanvasHeight * turnReminderYPos - untouchedCanvasHeight / 2, 0);
            // Suffixes 0 to 7 name 32 objects in total, four per index, and all of them are moved
            // to the same height.
            for (int i = 0; i < 8; i++)
            {
                string diceRollResultA = "DiceRollResultA" + i;
                string diceRollResultD = "DiceRollResultD" + i;
                string attacker = "DiceRollAttacker" + i;
                string defender = "DiceRollDefender" + i;
                RectTransform diceRollResultA_script = GameObject.Find(diceRollResultA).GetComponent<RectTransform>();
                RectTransform diceRollResultD_script = GameObject.Find(diceRollResultD).GetComponent<RectTransform>();
                diceRollResultA_script.localPosition = new Vector3(diceRollResultA_script.localPosition.x, untouchedCanvasHeight * diceRollResult8BS_YPos - untouchedCanvasHeight / 2, 0);
                diceRollResultD_script.localPosition = new Vector3(diceRollResultD_script.localPosition.x, untouchedCanvasHeight * diceRollResult8BS_YPos - untouchedCanvasHeight / 2, 0);
                // The attacker and defender objects are moved through their Transform and are
                // looked up again for each read.
                GameObject.Find(attacker).transform.localPosition = new Vector3(GameObject.Find(attacker).transform.localPosition.x, untouchedCanvasHeight * diceRollResult8BS_YPos - untouchedCanvasHeight / 2, 0);
                GameObject.Find(defender).transform.localPosition = new Vector3(GameObject.Find(defender).transform.localPosition.x, untouchedCanvasHeight * diceRollResult8BS_YPos - untouchedCanvasHeight / 2, 0);
            }
            //Quad texture stretch
            GameObject.Find("PublicVariables").GetComponent<PublicVariables>().QuadTextureW = (int)(myAspectRatio * untouchedCanvasHeight);
            // All reads of localScale happen before the assignment. The new x is the aspect times
            // the old y, which stays, so the Quad takes the screen's shape.
            GameObject.Find("Quad").transform.localScale = new Vector3(myAspectRatio * GameObject.Find("Quad").transform.localScale.y, GameObject.Find("Quad").transform.localScale.y, 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
