/*
 * Runs a timed round. Each frame it advances a small state machine, counts down from 30 seconds,
 * shows the time and score, and loads the gameOver scene once time runs out. On the first frame it
 * places the three light objects at random spots. After that, a point is scored whenever the
 * crystal's red, green and blue found flags all become true together.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject redlight;
    public GameObject bluelight;
    public GameObject greenlight;
    public GameObject crystal;
    public Text timerText;
    public Text scoreText;

    private enum PlayerState
    {
        start, playing, scored
    }
    private PlayerState state;
    private float minX;
    private float minZ;
    private float maxX;
    private float maxZ;
    private float timeLeft = 30f;
    private int score = 0;
    private bool matched = false;

    // Use this for initialization
    void Start()
    {
        state = PlayerState.start;
        minX = -15f;
        maxX = 15f;
        minZ = -3f;
        maxZ = 5f;
    }

    // Update is called once per frame
    void Update()
    {
        CheckState();
        timeLeft -= Time.deltaTime;
        timerText.text = "Time Left: " + timeLeft.ToString();
        scoreText.text = "Score: " + score.ToString();
        if (timeLeft < 0)
        {
            Application.LoadLevel("gameOver");
        }
    }

    private void CreateNewLevel()
    {
        redlight.transform.position = new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
        bluelight.transform.position = new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
        greenlight.transform.position = new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
        state = PlayerState.playing;
    }

    private void CheckState()
    {
        if (state == PlayerState.start)
        {
            CreateNewLevel();
            state = PlayerState.playing;
        }
        else if (state == PlayerState.scored)
        {
            state = PlayerState.playing;
            score++;
        }
        bool match = crystal.GetComponent<objColor>() != null
            ? objColor.redIsFound && objColor.greenIsFound && objColor.blueIsFound
            : objColor2.redIsFound && objColor2.greenIsFound && objColor2.blueIsFound;
        // Scores only on the frame the match turns true, because matched holds the previous
        // frame's result, so a match that stays true counts once. The point itself is added on the
        // next frame through the scored branch.
        if (match && !matched)
            state = PlayerState.scored;
        matched = match;
    }
}
