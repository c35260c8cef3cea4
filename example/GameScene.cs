/*
 * Builds the whole game scene from code and keeps, in static fields, the objects the host needs
 * afterwards. Build first makes the spawned templates (bullet, stars, saws, blasts) and passes
 * each to Engine.Template, which takes it and its children out of the running scene, so only
 * copies made by Instantiate act. It then makes the live player, missile, bonus, camera rig,
 * background tiles and manager object, wires their public fields, and ends with BuildUI. BuildUI
 * empties and refills the buttons and screen tables, so after a reload they point only at the new
 * scene's objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that the engine would load: every script of src/ on its object, the
/// public fields and the buttons wired, blank placeholder sprites where a sprite is wanted.
/// </summary>
public static class GameScene
{
    // What the host reaches in the scene built last.
    public static GameObject controlArea;
    /// <summary>
    /// Kept so the host can call the pointer handlers of both scripts on hold and release.
    /// </summary>
    public static PlayerControl playerControl;
    public static PlayerRotationControl playerRotation;
    public static GameObject player, missile, bonus;
    public static GameObject[] tiles;
    /// <summary>
    /// Keyed by the name typed after tap; press runs only while the shown object is active in the
    /// hierarchy.
    /// </summary>
    public static readonly Dictionary<string, (GameObject shown, Action press)> buttons = new Dictionary<string, (GameObject, Action)>();
    /// <summary>
    /// Listed in print order; detail runs when printed, so it reads the current text and sprites.
    /// </summary>
    public static readonly List<(string name, GameObject shown, Func<string> detail)> screen = new List<(string, GameObject, Func<string>)>();

    public static void Build()
    {
        // Templates: the bullet, nine stars, four saws and three blasts.
        GameObject bullet = Body(Template("Bullet", "Bullet", 0.5f), 0f);
        bullet.AddComponent<BulletRun>().speed = 10f;
        GameObject[] stars = new GameObject[9];
        for (int index = 0; index < stars.Length; index++)
        {
            // Index 0 to 8 names them Shuriken01 to Shuriken09, each with a 0.8 box and a body
            // without gravity.
            stars[index] = Body(Template("Shuriken0" + (index + 1), "Shuriken", 0.8f), 0f);
            stars[index].AddComponent<ShurikenControl>();
            stars[index].AddComponent<AudioSource>();
            // Make adds no collider at width 0, so only the star's own box meets other colliders.
            Make("Blade", stars[index].transform).AddComponent<ShurikenRoted>();
        }
        GameObject[] saws = new GameObject[4];
        for (int index = 0; index < saws.Length; index++)
        {
            saws[index] = Template("Saw0" + (index + 1), "Saw", 1f);
        }
        GameObject starBlast = Body(Template("ShurikenBlast", "Blast", 0f), 0f);
        starBlast.AddComponent<ObjectExplosion>().speed = 20f;
        starBlast.AddComponent<DestroyedBlastObject>().destroyedTime = 1;
        GameObject missileBlast = Template("MissileBlast", "Blast", 0f);
        missileBlast.AddComponent<DestroyedBlastObject>().destroyedTime = 1;
        GameObject playerBlast = Template("PlayerBlast", "Blast", 0f);
        playerBlast.AddComponent<DestroyedBlastObject>().destroyedTime = 1;
        foreach (GameObject template in new[] { bullet, starBlast, missileBlast, playerBlast })
        {
            Engine.Template(template);
        }
        Array.ForEach(stars, Engine.Template);
        Array.ForEach(saws, Engine.Template);

        // The player, with its guns: six muzzles turned outward on a child.
        player = Body(Make("Player", null, 0f, 0f, "Player", 1f), 1f);
        playerControl = player.AddComponent<PlayerControl>();
        playerControl.blastObject = playerBlast;
        playerControl.jumpSpeed = 3f;
        playerControl.moveSpeed = 3f;
        playerRotation = player.AddComponent<PlayerRotationControl>();
        playerRotation.spinLowSpeed = 3f;
        playerRotation.spinHighSpeed = 9f;
        GameObject guns = Make("Guns", player.transform);
        BulletControl bulletControl = guns.AddComponent<BulletControl>();
        bulletControl.bullet = bullet;
        bulletControl.BulletRepetedTime = 0.15f;
        bulletControl.bulletPositionObj = new GameObject[6];
        for (int index = 0; index < 6; index++)
        {
            GameObject muzzle = Make("Muzzle0" + (index + 1), guns.transform);
            // Six muzzles 60 degrees apart, each 0.6 along its turned up vector: Muzzle02 (60
            // degrees) lands near (-0.52, 0.30) and Muzzle04 (180 degrees) at (0, -0.60).
            muzzle.transform.localRotation = Quaternion.Euler(0f, 0f, 60f * index);
            muzzle.transform.localPosition = muzzle.transform.localRotation * Vector3.up * 0.6f;
            bulletControl.bulletPositionObj[index] = muzzle;
        }

        // The missile and bonus start 8 units left and 13 units right of the player, and the bonus
        // gets no Rigidbody2D.
        missile = Body(Make("Missile", null, -8f, 0f, "Missile", 0.5f), 0f);
        missile.AddComponent<MissileMovement>();
        bonus = Make("Bonus", null, 13f, 0f, "Bonus", 0.8f);
        bonus.AddComponent<BonusControl>();

        // The camera, carrying the borders, the deadly edges and the tile trigger.
        GameObject camera = Make("Main Camera", null, 3f, 0f, "MainCamera");
        camera.AddComponent<CameraControl>().player = player;
        Make("LeftBorder", camera.transform, -12.5f, 0f, "Untagged", 1f, 20f).AddComponent<BoarderControl>();
        Make("TopBorder", camera.transform, 0f, 7f, "Untagged", 40f, 1f).AddComponent<BoarderControl>();
        Make("BottomBorder", camera.transform, 0f, -7f, "Untagged", 40f, 1f).AddComponent<BoarderControl>();
        Make("TopEdge", camera.transform, 0f, 5.5f, "PlayerDangerZone", 40f, 1f);
        Make("BottomEdge", camera.transform, 0f, -5.5f, "PlayerDangerZone", 40f, 1f);
        // Overlap needs the centres within (0.2 + 11.2) / 2 = 5.7 on x; at the start the trigger
        // is at world x -17.5 and the first tile at 0, so they do not touch.
        Make("TileTrigger", camera.transform, -20.5f, 0f, "Untagged", 0.2f, 2f).AddComponent<DallCollisionControl>();

        Sprite[] tileSprites = { Blank("BackGround01"), Blank("BackGround02") };
        tiles = new GameObject[2];
        for (int index = 0; index < tiles.Length; index++)
        {
            // The tiles are 11.2 wide at x 0 and 11.2, so they abut: the first spans -5.6 to 5.6
            // and the second 5.6 to 16.8.
            tiles[index] = Make("Tile0" + (index + 1), null, 11.2f * index, 0f, "BackGround", 11.2f, 10f);
            tiles[index].AddComponent<SpriteRenderer>().sprite = tileSprites[index];
        }
        BackGroundControl backGround = Make("BackGround").AddComponent<BackGroundControl>();
        backGround.allBackGround = tiles;
        backGround.allBackGroundSprite = tileSprites;

        GameObject manager = Make("GameManager");
        EnemyControl enemy = manager.AddComponent<EnemyControl>();
        // The saws and stars then go to the numbered fields in index order, stars[0] to shuriken01
        // through stars[8] to shuriken09.
        enemy.player = player;
        enemy.bonus = bonus;
        (enemy.saw01Obj, enemy.saw02Obj, enemy.saw03Obj, enemy.saw04Obj) = (saws[0], saws[1], saws[2], saws[3]);
        (enemy.shuriken01Obj, enemy.shuriken02Obj, enemy.shuriken03Obj) = (stars[0], stars[1], stars[2]);
        (enemy.shuriken04Obj, enemy.shuriken05Obj, enemy.shuriken06Obj) = (stars[3], stars[4], stars[5]);
        (enemy.shuriken07Obj, enemy.shuriken08Obj, enemy.shuriken09Obj) = (stars[6], stars[7], stars[8]);
        GameControl game = manager.AddComponent<GameControl>();
        (game.bonus, game.shurikenBlast, game.player, game.missile, game.missileBlast) = (bonus, starBlast, player, missile, missileBlast);
        SoundManager sound = manager.AddComponent<SoundManager>();
        sound.audioSource = manager.AddComponent<AudioSource>();
        sound.jumpSound = new AudioClip { name = "Jump" };
        manager.AddComponent<QuitApplication>();

        BuildUI();
    }

    static void BuildUI()
    {
        GameObject canvas = Make("Canvas");
        UIControl ui = canvas.AddComponent<UIControl>();
        ui.tabTextObj = Make("TapText", canvas.transform);
        ui.tabTextObj.AddComponent<Text>().text = "Tap to start";
        // One object serves both as the UI script's player control panel and as the field the host
        // checks before hold and release.
        ui.playerControlUI = controlArea = Make("ControlArea", canvas.transform);
        ui.scoreText = Make("Score", canvas.transform).AddComponent<Text>();
        ui.soundControlButton = Make("Sound", canvas.transform);
        ui.soundControlButton.AddComponent<Image>();
        ui.rateButton = Make("Rate", canvas.transform);
        ui.rateButton.AddComponent<Image>();
        ui.soundAllowImage = Blank("SoundOn");
        ui.soundNotAllowImage = Blank("SoundOff");

        ui.adUI = Make("AdScreen", canvas.transform);
        MyAdControl ad = canvas.AddComponent<MyAdControl>();
        ad.adBackGroundImage = Make("AdImage", ui.adUI.transform);
        Image adImage = ad.adBackGroundImage.AddComponent<Image>();
        ad.myGamesId = new[] { "com.example.promoted.first", "com.example.promoted.second" };
        ad.gamesImage = new[] { Blank("PromotedFirst"), Blank("PromotedSecond") };

        GameObject menu = Make("Menu", canvas.transform);
        ui.currentScoreText = Make("YourScore", menu.transform).AddComponent<Text>();
        ui.topScoreText = Make("TopScore", menu.transform).AddComponent<Text>();
        canvas.AddComponent<MenuAnimationControl>().menuPanel = menu;
        // While the scene is being built, SetActive only records the flag, and the wake at the end
        // of the build skips inactive objects, so nothing under Menu wakes until it is shown.
        menu.SetActive(false);

        // These tables are static and outlive a reload, so they are emptied before the new objects
        // go in.
        buttons.Clear();
        buttons["Sound"] = (ui.soundControlButton, ui.FuncChangeSoundControl);
        buttons["Rate"] = (ui.rateButton, ui.FuncRatingButtonPress);
        // Cross and PlayNow sit under AdScreen and Again under Menu, so each can be tapped only
        // while its panel is shown.
        buttons["Cross"] = (Make("Cross", ui.adUI.transform), ui.FuncPressCrossButton);
        buttons["PlayNow"] = (Make("PlayNow", ui.adUI.transform), ui.FuncPressPlayNowButton);
        buttons["Again"] = (Make("Again", menu.transform), ui.FuncAgainStart);

        screen.Clear();
        screen.Add(("TapText", ui.tabTextObj, () => "\"" + ui.tabTextObj.GetComponent<Text>().text + "\""));
        screen.Add(("ControlArea", controlArea, () => ""));
        // With no sprite set, ?. yields null and the detail prints as [].
        screen.Add(("Sound", ui.soundControlButton, () => "[" + ui.soundControlButton.GetComponent<Image>().sprite?.name + "]"));
        screen.Add(("Rate", ui.rateButton, () => ""));
        screen.Add(("AdScreen", ui.adUI, () => "[" + adImage.sprite?.name + "] Cross PlayNow"));
        screen.Add(("Menu", menu, () => "\"" + ui.currentScoreText.text + "\" \"" + ui.topScoreText.text + "\" Again"));
    }

    /// <summary>
    /// The parent is set first, so x and y are offsets from it. A width above 0 adds a box whose
    /// height falls back to the width, so width 1 with height 0 gives a 1 by 1 box.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, string tag = "Untagged", float width = 0f, float height = 0f)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0f);
        if (width > 0f)
        {
            made.AddComponent<Collider2D>().size = new Vector2(width, height > 0f ? height : width);
        }
        return made;
    }

    static GameObject Body(GameObject made, float gravityScale)
    {
        made.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        return made;
    }

    /// <summary>
    /// A template sits at the origin with no parent, and a size of 0 makes no collider.
    /// </summary>
    static GameObject Template(string name, string tag, float size) => Make(name, null, 0f, 0f, tag, size);

    static Sprite Blank(string name) => new Sprite { name = name };
}
