/*
 * Keeps per-side capture counts and writes each new total to that side's on-screen text.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    public TextMeshProUGUI blueText;
    public TextMeshProUGUI redText;

    /// <summary>
    /// Static, so the counts are shared by every GameManager and survive scene reloads.
    /// </summary>
    private static int blueScore;
    private static int redScore;

    public void AddScore(Side side)
    {
        if (side == Side.Red)
        {
            redScore++;
            redText.text = "RED SCORE: " + redScore.ToString();
        }
        else
        {
            blueScore++;
            blueText.text = "BLUE SCORE: " + blueScore.ToString();
        }
    }

}
