// The example host (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The builder must be set first, as LoadScene calls it to make the scene.
SceneManager.builder = Level.Build;
SceneManager.LoadScene(0);
string line;
// Plays one input line at a time until Quit is called or input ends.
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
    Console.WriteLine(Program.Play(line));

public partial class Program
{
    /// <summary>
    /// Each word is checked in this order: a key name to press for the next frame, a bare word sent
    /// as a message after the frames, Wait=seconds, Click=x,y to press the mouse at that screen
    /// point, or any other name=value to set that axis. With no Wait, one frame of 0.1 s runs,
    /// while Wait=0.2 runs two.
    /// </summary>
    public static string Play(string line)
    {
        float seconds = 0.1f;
        var messages = new List<string>();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] pair = word.Split('=');
            if (Enum.TryParse(word, out KeyCode key))
                Input.Press(key);
            else if (pair.Length == 1)
                messages.Add(word);
            else if (pair[0] == "Wait")
                seconds = float.Parse(pair[1]);
            else if (pair[0] == "Click")
            {
                string[] point = pair[1].Split(',');
                Input.mousePosition = new Vector3(float.Parse(point[0]), float.Parse(point[1]));
                Input.Press(KeyCode.Mouse0);
            }
            else
                Input.SetAxis(pair[0], float.Parse(pair[1]));
        }
        // Clears earlier sounds so the report lists only those played during this line.
        AudioManager.Instance.sfxSource.played.Clear();
        PlayerLoop.Run(seconds);
        // Messages go out after the frames, so their effect shows in this report, but frames only
        // act on it from the next line.
        messages.ForEach(Send);
        return Report();
    }

    static void Send(string message)
    {
        // Plate.OnTriggerEnter2D:Box splits into target, method and argument. A numeric argument
        // is passed as an int, a trigger method gets the named object's Collider2D, any other
        // method gets a Collision2D, and a message with two parts passes null.
        string[] part = message.Split('.', ':');
        GameObject other = GameObject.Find(part.Length > 2 ? part[2] : "");
        object value = part.Length < 3 ? null : int.TryParse(part[2], out int number) ? number
            : part[1].Contains("Trigger") ? other.GetComponent<Collider2D>() : new Collision2D { gameObject = other };
        GameObject.Find(part[0]).SendMessage(part[1], value);
    }

    static string Report()
    {
        GameObject player = GameObject.Find("Player");
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        UIManager ui = UIManager.Instance;
        PressurePlate plate = GameObject.Find("Plate").GetComponent<PressurePlate>();
        return $"t={Time.time:F1} pos={(Vector2)player.transform.position} vel={body.linearVelocity} gravity={body.gravityScale}"
            + $" flipX={player.GetComponent<SpriteRenderer>().flipX} climbing={player.GetComponent<Animator>().GetBool("IsClimbing")}"
            + $" | {ui.magicTypeText.text} | {ui.crystalCountText.text} | health={ui.healthIcons.Count(icon => icon.enabled)}"
            + $" pause={ui.pauseMenu.activeSelf} complete={ui.levelCompletePanel.activeSelf} shield={GameObject.Find("Shield(Clone)") != null}"
            + $" doorClosed={plate.targetObject.activeSelf} plate={plate.plateSprite.color} | shots: {string.Join(", ", UnityEngine.Object.FindObjectsOfType<MagicProjectile>().Select(p =>
                $"{p.gameObject.name} at {(Vector2)p.transform.position} {p.GetComponent<Rigidbody2D>().linearVelocity}"))}"
            + $" | sounds: {string.Join(" ", AudioManager.Instance.sfxSource.played)} | scene={SceneManager.GetActiveScene().buildIndex}";
    }
}
