/*
 * Builds every level in code in place of a scene file: a camera, a player wired to its ground
 * check, fire point and magic prefabs, then props, a slime, the UI and the audio, particle and
 * game managers. Each object comes from Make, which sets its name, tag, position, parent and
 * active state in that order. Prefabs are made inactive so finds and per-frame calls skip them,
 * while clones can still be made from them.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Builds the level, at every build index, in place of its scene file.
public static class Level
{
    public static void Build(int buildIndex)
    {
        Make("Main Camera", 0f, 0f, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);

        GameObject player = Make("Player", 0f, 0f, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        player.AddComponent<HealthSystem>();
        PlayerController controller = player.AddComponent<PlayerController>();
        // GroundCheck sits one unit below the player, as its child, right on the ground collider
        // made on the next line.
        controller.groundCheck = Make("GroundCheck", 0f, -1f, parent: player).transform;
        Make("Ground", 0f, -1f).AddComponent<Collider2D>().gameObject.layer = 8;
        // The mask 1 << 8 = 256 matches only the ground's layer 8, not the ladder, box or other
        // colliders left on layer 0.
        controller.groundLayerMask = 1 << 8;
        controller.firePoint = Make("FirePoint", 0.5f, 0f, parent: player).transform;
        // Array order gives Fire, Ice and Lightning the indexes 0, 1 and 2.
        controller.magicPrefabs = new[] { "Fire", "Ice", "Lightning" }.Select(name => Make(name, active: false)).ToArray();
        foreach (GameObject magic in controller.magicPrefabs)
            magic.AddComponent<Rigidbody2D>().gameObject.AddComponent<MagicProjectile>();
        controller.shieldPrefab = Make("Shield", active: false);

        Make("Ladder", -3f, 0f, "Ladder").AddComponent<Collider2D>();
        Make("Box", 2f, 0f, "Box").AddComponent<Collider2D>();
        PressurePlate plate = Make("Plate", 4f, -1f).AddComponent<PressurePlate>();
        plate.plateSprite = plate.gameObject.AddComponent<SpriteRenderer>();
        // The door starts active, which is its closed state.
        plate.targetObject = Make("Door", 6f, 0f).AddComponent<MagicDoor>().gameObject;
        Make("Slime", 3f, 0f).AddComponent<Rigidbody2D>().gameObject.AddComponent<SlimeEnemy>();

        UIManager ui = Make("UI").AddComponent<UIManager>();
        ui.crystalCountText = Make("CrystalText").AddComponent<TextMeshProUGUI>();
        ui.magicTypeText = Make("MagicText").AddComponent<TextMeshProUGUI>();
        ui.magicTypeIcons = Icons("MagicIcon");
        ui.healthIcons = Icons("HealthIcon");
        ui.pauseMenu = Make("PauseMenu", active: false);
        ui.levelCompletePanel = Make("LevelCompletePanel", active: false);
        // Called once here, before any frame runs, with magic type 0 and zero crystals.
        ui.UpdateMagicType(0);
        ui.UpdateCrystalCount(0);

        Make("GameManager").AddComponent<GameManager>();
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
        // PlaySFX looks clips up by these names, so a sound name missing from this list plays
        // nothing.
        foreach (string sound in new[] { "Jump", "Dash", "Magic0", "Magic1", "Magic2", "Shield", "SwitchActivated", "SlimeJump" })
            audio.sfxClips.Add(new AudioClip { name = sound });
        Make("ParticleManager").AddComponent<ParticleManager>().dashEffectPrefab = Make("DashEffect", active: false);
    }

    static GameObject Make(string name, float x = 0f, float y = 0f, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Three images, named name0 to name2.
    /// </summary>
    static Image[] Icons(string name) => Enumerable.Range(0, 3).Select(i => Make(name + i).AddComponent<Image>()).ToArray();
}
