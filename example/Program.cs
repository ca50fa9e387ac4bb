// The start: loads the menu and plays the game through as a new player would, with the stand-in's host
// members only (Input, Button.Click, Engine.Run), printing each feedback text when it shows.
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

var shown = new Dictionary<Component, string>();

Application.quitting += () =>
{
    Console.WriteLine("Quit.");
    Environment.Exit(0);
};
Scenes.AddAll();
SceneManager.LoadScene("MainMenu");
Run(0.02f);
Scenes.resetButton.Click();
Scenes.startButton.Click();
Loaded();

Scenes.startPanelButton.Click();
for (int door = 0; door < 5; door++)
{
    WalkToDoor();
    Answer(Scenes.correctButtons[door]);
}
Next();

Scenes.startPanelButton.Click();
Run(0.1f);
Input.Click(Object.FindObjectOfType<EnemyPathFollow>().transform.position);
Run(0.02f);
Scenes.openQuizButton.Click();
for (int question = 0; question < 5; question++)
{
    Answer(Scenes.correctButtons[0]);
}
Next();

Scenes.startPanelButton.Click();
foreach (Button item in Scenes.itemButtons)
{
    item.Click();
    Run(0.1f);
}
WalkToDoor();
Scenes.correctButtons.ForEach(Answer);
Next();

Scenes.correctButtons.ForEach(Answer);
Next();

if (Object.FindObjectOfType<LevelManager>().specialGameObject.activeSelf)
{
    Console.WriteLine("The reward shows: all four levels are completed.");
}
Console.WriteLine("Saved stats: " + File.ReadAllText(Path.Combine(Application.persistentDataPath, "gameStats.json")));
Scenes.exitButton.Click();

// Runs frame by frame, printing a feedback text when it shows or changes
void Run(float seconds)
{
    for (float time = 0; time < seconds - 0.001f; time += 0.02f)
    {
        Engine.Run(0.02f);
        foreach (Component text in Scenes.feedbackTexts)
        {
            string message = text is Text uiText ? uiText.text : ((TextMeshProUGUI)text).text;
            if (!text.gameObject.activeInHierarchy)
            {
                shown.Remove(text);
            }
            else if (!shown.TryGetValue(text, out string last) || last != message)
            {
                shown[text] = message;
                Console.WriteLine("  > " + message.Trim().Replace("\n\n", "\n").Replace("\n", "\n    "));
            }
        }
    }
}

void Loaded()
{
    Console.WriteLine("== " + SceneManager.GetActiveScene().name);
    Run(0.02f);
}

void Next()
{
    Object.FindObjectOfType<UIManager>().nextLevelButton.Click();
    Loaded();
}

// Walks right until the door prompt shows, then presses E
void WalkToDoor()
{
    GameObject prompt = Object.FindObjectOfType<PlayerMovement>()?.doorPrompt ?? Object.FindObjectOfType<PlayerLVL3Controller>().doorPrompt;
    Input.SetAxis("Horizontal", 1);
    while (!prompt.activeSelf)
    {
        Run(0.02f);
    }
    Input.SetAxis("Horizontal", 0);
    Input.PressKey(KeyCode.E);
    Run(0.02f);
}

// Answers and waits out the feedback
void Answer(Button answer)
{
    Console.WriteLine("  " + answer.gameObject.name);
    answer.Click();
    Run(2.1f);
}
