/*
 * Counts a timer down from timeLimit by frame time on each Update, with no lower bound.
 */
using UnityEngine;

public class ComplianceChallenge : MonoBehaviour
{
    public float timeLimit = 60f;
    private float timer;

    void Start()
    {
        timer = timeLimit;
    }

    void Update()
    {
        timer -= Time.deltaTime;
    }
    public void OnScenarioEncountered(int scenarioIndex)
    {

    }
}
