/*
 * Plays the level through Program.Play and checks each report for expected substrings. The
 * constructor reloads scene 0, which destroys all that the last test left. It then plays one line
 * that zeroes the axes, which keep their values between lines, and that frame runs every Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, as the game's singletons are static.
public class GameTests
{
    public GameTests()
    {
        SceneManager.builder = Level.Build;
        SceneManager.LoadScene(0);
        Script("Horizontal=0 Vertical=0", "");
    }

    // Pairs of a line, played as the example does, and &-joined parts of what it prints.
    private static void Script(params string[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            string report = Program.Play(pairs[i]);
            // An empty expectation yields one empty part, which every report contains, so it
            // checks nothing.
            Assert.All(pairs[i + 1].Split('&'), part => Assert.Contains(part, report));
        }
    }

    [Fact]
    public void Run() => Script("Horizontal=-1", "vel=(-5.00, 0.00) gravity=4 flipX=True", "Horizontal=1", "vel=(5.00, 0.00) gravity=4 flipX=False");

    [Fact]
    public void JumpOnlyFromTheGroundAndNotWhileClimbing()
    {
        // Space jumps from the ground, but on the ladder with Vertical=1 it does nothing and plays
        // no sound.
        Script("Space", "vel=(0.00, 12.00)&sounds: Jump |", "Player.OnTriggerEnter2D:Ladder Vertical=1", "", "Wait=0.2", "",
            "Vertical=0 Space Wait=0.2", "vel=(0.00, 0.00)&sounds:  |", "Player.OnTriggerExit2D:Ladder", "", "", "");
        // Puts the ground out of the ground check's reach, so Space then does nothing.
        GameObject.Find("Ground").transform.position = new Vector3(50f, 50f);
        Script("Space", "vel=(0.00, 0.00)&sounds:  |");
    }

    [Fact]
    public void DashInTheFacingWayThenCooldown()
    {
        Script("Horizontal=-1", "", "Horizontal=0 LeftShift", "vel=(-5.00, 0.00)&sounds: Dash |");
        Assert.NotNull(GameObject.Find("DashEffect(Clone)"));
        // The dash ends within 0.3 s, and a press soon after is ignored. One more second later, it
        // dashes again.
        Script("Wait=0.3", "vel=(0.00, 0.00)", "LeftShift", "vel=(0.00, 0.00)&sounds:  |", "Wait=1", "", "LeftShift", "vel=(-5.00, 0.00)&sounds: Dash |");
    }

    /// <summary>
    /// Screen (490, 300) on the 800 by 600 camera of size 5 is world (1.5, 0), right of the fire
    /// point (0.5, 0), so the shot gets (10, 0). The shot stays at the fire point since bodies are
    /// not moved, and the second click adds no shot.
    /// </summary>
    [Fact]
    public void CastFliesFromTheFirePointTowardTheClickAtFullSpeed() => Script("Click=490,300", "shots: Fire(Clone) at (0.50, 0.00) (10.00, 0.00) |&sounds: Magic0 |",
        "Click=490,300", "shots: Fire(Clone) at (0.50, 0.00) (10.00, 0.00) |");

    [Fact]
    public void SwitchMagicUpdatesTheUiAndTheCast()
    {
        Script("Q", "Magic: Ice");
        Assert.Equal(new[] { Color.gray, Color.white, Color.gray }, System.Array.ConvertAll(UIManager.Instance.magicTypeIcons, icon => icon.color));
        // The fourth Q comes back to Ice. Screen x=100 is world x=-5, left of the fire point, so
        // the shot gets (-10, 0).
        Script("Q", "Magic: Lightning", "Q", "Magic: Fire", "Q", "", "Click=100,300", "shots: Ice(Clone) at (0.50, 0.00) (-10.00, 0.00) |&sounds: Magic1 |");
    }

    /// <summary>
    /// The shield ends after 3 s, is still refused just after, and is allowed again about 8 s after
    /// first use.
    /// </summary>
    [Fact]
    public void ShieldLastsThreeSecondsAndComesBackAfterEight() => Script("E", "shield=True&sounds: Shield |", "Wait=3.1", "shield=False", "E", "shield=False", "Wait=5.1", "", "E", "shield=True");

    /// <summary>
    /// On the ladder, gravity is 0 and Vertical=1 climbs at 8. After leaving, gravity returns to 4.
    /// </summary>
    [Fact]
    public void ClimbHangsStillUntilTheLadderIsLeft() => Script("Player.OnTriggerEnter2D:Ladder", "",
        "Vertical=1 Wait=0.2", "vel=(0.00, 8.00) gravity=0 flipX=False climbing=True", "Vertical=0 Wait=0.2", "vel=(0.00, 0.00) gravity=0",
        "Player.OnTriggerExit2D:Ladder", "", "Wait=0.2", "gravity=4");

    [Fact]
    public void StaysOnScreen()
    {
        GameObject.Find("Player").transform.position = new Vector3(100f, -100f);
        // One frame pulls a player placed far outside the view back to (6, -4.5).
        Script("", "pos=(6.00, -4.50)");
    }

    [Fact]
    public void PressurePlateOpensTheDoorWhileWeighed()
    {
        // Ground does not open the door, but a box opens it and turns the plate green. The door
        // stays open while the player remains, then closes and turns red when the player leaves.
        Script("Plate.OnTriggerEnter2D:Ground", "doorClosed=True plate=RGBA(1, 1, 1, 1)",
            "Plate.OnTriggerEnter2D:Box", "doorClosed=False plate=RGBA(0, 1, 0, 1)&sounds: SwitchActivated |",
            "Plate.OnTriggerEnter2D:Player", "sounds:  |", "Plate.OnTriggerExit2D:Box", "doorClosed=False",
            "Plate.OnTriggerExit2D:Player", "doorClosed=True plate=RGBA(1, 0, 0, 1)");
        // With requiresBox cleared, a box entering leaves the door closed.
        GameObject.Find("Plate").GetComponent<PressurePlate>().requiresBox = false;
        Script("Plate.OnTriggerEnter2D:Box", "doorClosed=True");
    }

    [Fact]
    public void SlimeJumpsAtThePlayerInRangeEveryTwoSeconds()
    {
        Rigidbody2D slime = GameObject.Find("Slime").GetComponent<Rigidbody2D>();
        // The slime already jumped during the constructor's frame. Its impulses add up because
        // velocity is kept between frames.
        Assert.Equal(new Vector2(-8f, 8f), slime.linearVelocity);
        Script("Wait=1.8", "sounds:  |", "Wait=0.4", "sounds: SlimeJump |");
        Assert.Equal(new Vector2(-16f, 16f), slime.linearVelocity);
        slime.transform.position = new Vector3(100f, 0f);
        Script("Wait=2.5", "sounds:  |");
    }

    [Fact]
    public void SlimeContactHurtsAndTheLastHitRestarts()
    {
        GameObject player = GameObject.Find("Player");
        // A box hurts nothing, each player hit costs one, and the third hit reloads the level and
        // destroys the old player.
        Script("Slime.OnCollisionEnter2D:Box", "health=3", "Slime.OnCollisionEnter2D:Player", "health=2",
            "Slime.OnCollisionEnter2D:Player", "", "Slime.OnCollisionEnter2D:Player", "");
        Assert.True(player == null);
        Script("Slime.OnCollisionEnter2D:Player", "health=2");
    }

    /// <summary>
    /// Escape sets timeScale to 0, which stops Time.time, so the shield's timer cannot end it until
    /// the game resumes.
    /// </summary>
    [Fact]
    public void PauseHoldsTimersUntilResumed() => Script("E", "", "Escape", "pause=True", "Wait=4", "shield=True", "UI.ResumeGame", "pause=False", "Wait=3", "shield=False");

    [Fact]
    public void MenusAndLevels()
    {
        Script("UI.UpdateCrystalCount:3 UI.ShowLevelComplete", "Crystals: 3&complete=True");
        UIManager first = UIManager.Instance;
        // Awake runs inside AddComponent, so a second UIManager is already destroyed when the call
        // returns.
        Assert.True(new GameObject("UI 2").AddComponent<UIManager>() == null);
        Assert.Same(first, UIManager.Instance);
        Script("UI.NextLevel", "complete=False&scene=1");
        GameObject level = GameObject.Find("Player");
        Script("UI.RestartLevel", "scene=1");
        Assert.True(level == null);
        // The flag is static, so it is cleared before checking that QuitGame sets it.
        Application.quitRequested = false;
        Script("UI.QuitGame", "");
        Assert.True(Application.quitRequested);
    }
}
