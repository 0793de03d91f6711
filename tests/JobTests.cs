/*
 * Plays the game through, one test for each thing it does. Each test calls Game.Start first, which
 * resets every static field and opens the Menu. It then feeds input lines through Game.Play or
 * Game.PlayUntil and checks the scene, the Globals instance, HUD text, sounds and transforms. Many
 * tests take the same routes through Room_1, so the helpers here keep those walks in one place.
 * Game and engine state is static and shared, so the tests rely on running one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, played from the menu through the scenes the start builds.
public class JobTests
{
    /// <summary>
    /// Looks up by name among every GameObject Resources reports, while Game.Find goes by tag.
    /// First throws when no name matches, so a missing object fails the test right here. When
    /// several objects share a name, the first one listed wins.
    /// </summary>
    private static GameObject Named(string name) => Resources.FindObjectsOfTypeAll<GameObject>().First(obj => obj.name == name);

    // batteries a game in progress holds from rooms other than the first two
    private static void HoldBatteries(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Ten batteries fill a row before the next: i = 0 sets [3, 1], i = 9 sets [3, 10], i =
            // 10 sets [4, 1], and count 125 ends with i = 124 at [15, 5].
            Globals.instance.booty[3 + i / 10, 1 + i % 10].collected = true;
        }

        // The count is set outright rather than added to, so it replaces whatever was counted
        // before.
        Globals.instance.bootyCount = count;
    }

    [Fact]
    public void Menu_makes_Globals_which_outlives_scene_loads_and_plays_music()
    {
        Game.Start();
        Globals globals = Globals.instance;

        Assert.Equal("Menu", Game.Scene);
        Assert.Equal("Music", Game.Sound.clip.name);
        Assert.True(Game.Sound.isPlaying);
        // Each sound field of Globals must hold the clip whose name sits at the same position in
        // the first array.
        Assert.Equal(new[] { "Access_denied", "DoorOpen", "Robot_death", "UseBigDoor", "KeyCollect", "Music", "Tick", "Xplosion" },
            new[] { Globals.sfxDenied, Globals.sfxDoor, Globals.sfxDead, Globals.sfxBigDoor, Globals.sfxKey, Globals.sfxMenuMusic, Globals.sfxTick, Globals.sfxExplosion }.Select(clip => clip.name));

        // a room opened first, as the editor may, finds no Globals: its big door and player send the game to the Menu
        System.Action<string> buildScene = Engine.buildScene;
        Engine.buildScene = scene =>
        {
            // The Menu still goes to the real builder, so it makes the Globals the room lacked.
            if (scene == "Menu")
            {
                buildScene(scene);
                return;
            }

            new GameObject("BigDoor").AddComponent<BigDoor>();
            GameObject player = new GameObject("Player");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<PlayerScript>();
        };
        // Both destroying the object and clearing the instance are needed for the room to start as
        // if no Menu had run.
        Object.Destroy(globals.gameObject);
        Globals.instance = null;
        // LoadScene only records the name; the switch comes at the end of a frame, so nothing
        // changes until frames are played.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Room_5");
        Game.Play("", "", "");
        Assert.Equal("Menu", Game.Scene);
        Assert.NotNull(Globals.instance);
        // The real builder must be back before StartGame, or Room_1 would also be built as the
        // bare room.
        Engine.buildScene = buildScene;
        globals = Globals.instance;

        Game.Play("StartGame", "");
        Assert.Equal("Room_1", Game.Scene);
        // Same, not just equal: the Globals made in this Menu is the very object still in use
        // after Room_1 loads.
        Assert.Same(globals, Globals.instance);
    }

    [Fact]
    public void Menu_buttons_turn_the_panels_a_quarter_turn()
    {
        Game.Start();
        MainMenu menu = Named("MainMenu").GetComponent<MainMenu>();

        // the panel shown faces the player; the others are turned a quarter turn away about x
        void Shows(GameObject shown, GameObject away)
        {
            // A turn of angle a about x has quaternion x = sin(a / 2). That is 0 for a panel
            // facing the player, and sin 45° = 0.7071 for one turned 90°, compared to 4 decimals.
            Assert.Equal(0, shown.transform.rotation.x, 4);
            Assert.Equal(0.7071f, away.transform.rotation.x, 4);
        }

        Game.Play("CreditsButton", "44");
        Shows(menu.creditsPanel, menu.mainMenuPanel);
        Game.Play("BackButton", "44", "10");
        Shows(menu.mainMenuPanel, menu.creditsPanel);
        Game.Play("InstructionsButton", "44");
        Shows(menu.instructionsPanel, menu.mainMenuPanel);
        Game.Play("BackFromInstructions", "44", "10");
        Shows(menu.mainMenuPanel, menu.instructionsPanel);
    }

    [Fact]
    public void Cheat_gives_999_lives_to_the_next_start()
    {
        Game.Start();
        // Cheat is played in the Menu before StartGame, and the first room shows 999 in place of
        // the 3 a plain start gives.
        Game.Play("Cheat", "StartGame", "");
        Assert.Equal("999", Game.Text("LiveText"));
    }

    [Fact]
    public void StartGame_resets_the_game_and_loads_the_first_room()
    {
        Game.Start();
        // Door, key and lives are set away from what StartGame must leave, so the assertions on
        // them below show a reset rather than an untouched value.
        Globals.instance.resetDoors();
        Globals.instance.door[1, 1].opened = true;
        Globals.instance.booty[1, 1].collected = true;
        Globals.instance.currentKey = 2;
        Globals.instance.lives = 0;

        Game.Play("StartGame", "");
        Assert.Equal("Room_1", Game.Scene);
        Assert.False(Game.Sound.isPlaying);
        Assert.Equal(3, Globals.instance.lives);
        Assert.Equal(0, Globals.instance.bootyCount);
        Assert.Equal(0, Globals.instance.currentKey);
        Assert.False(Globals.instance.door[1, 1].opened);
        Assert.NotNull(Game.Find("Door_1"));
        Assert.NotNull(Game.Find("Booty_1"));
        // (3.14, 3.7) is the player's start in Room_1; several tests below check a restart against
        // it.
        Assert.Equal(new Vector3(3.14f, 3.7f, 0), Game.PlayerAt);
    }

    [Fact]
    public void Jump_starts_testing_mode_in_its_room_where_R_and_a_lost_life_go_back_to_its_place()
    {
        Game.Start();
        // Set on the Globals the Menu made, these make Jump start in room 5 at this place instead
        // of at Room_1's start.
        Globals.instance.testing = true;
        Globals.instance.testStartRoom = 5;
        Globals.instance.testStartPos = new Vector2(2.7f, 3.7f);

        Game.Play("Jump", "");
        Assert.Equal("Room_5", Game.Scene);
        Assert.Equal(new Vector3(2.7f, 3.7f, 0), Game.PlayerAt);

        Game.Play("10 RightArrow", "R");
        Assert.Equal(new Vector3(2.7f, 3.7f, 0), Game.PlayerAt);

        // the big door to the final room costs a life without all the batteries
        Game.Play("3 UpArrow", "");
        // In testing mode a lost life keeps the room and goes back to the test position rather
        // than to Room_1.
        Assert.Equal("Room_5", Game.Scene);
        Assert.Equal(2, Globals.instance.lives);
        Assert.Equal(new Vector3(2.7f, 3.7f, 0), Game.PlayerAt);
    }

    [Fact]
    public void HUD_shows_lives_batteries_and_key_of_the_room()
    {
        Game.Start();
        Game.Play("StartGame", "");
        Assert.Equal("3", Game.Text("LiveText"));
        Assert.Equal("Batteries: 0/125", Game.Text("BatteryText"));
        Assert.Equal(Color.black, Game.ImageColour("CurrentKeyImage"));

        // Batteries and lives set directly are checked only after the player reaches Room_2 and
        // one more frame is played.
        HoldBatteries(25);
        Globals.instance.lives = 2;
        Game.Play("30 RightArrow");
        Game.PlayUntil(() => Game.Scene == "Room_2", "UpArrow");
        Game.Play("");
        Assert.Equal("2", Game.Text("LiveText"));
        Assert.Equal("Batteries: 25/125", Game.Text("BatteryText"));
        // The bar's x scale is the share collected: 25 / 125 = 0.2.
        Assert.Equal(0.2f, Game.Find("BatteryPercImage").transform.localScale.x, 4);

        Game.Play("15 RightArrow");
        Assert.Equal(Color.cyan, Game.ImageColour("CurrentKeyImage"));
    }

    [Fact]
    public void Arrows_axes_and_move_flags_walk_the_player_facing_its_way()
    {
        Game.Start();
        Game.Play("StartGame", "5");

        Game.Play("10 RightArrow", "");
        // From the start at x 3.14, walking right ends between 3.6 and 3.8 with x scale 0.8. The
        // axis at -1 walks left and flips the scale to -0.8.
        Assert.InRange(Game.PlayerAt.x, 3.6f, 3.8f);
        Assert.Equal(0.8f, Game.Find("Player").transform.localScale.x);
        Game.Play("10 Horizontal=-1", "");
        Assert.InRange(Game.PlayerAt.x, 3.0f, 3.3f);
        Assert.Equal(-0.8f, Game.Find("Player").transform.localScale.x);
        float x = Game.PlayerAt.x;
        // An axis value of 0.9 leaves x exactly where it was, so 0.9 does not walk the player.
        Game.Play("10 Horizontal=0.9");
        Assert.Equal(x, Game.PlayerAt.x);

        // moveRight is set on Globals with no key held, yet the player walks 0.4 to 0.7 right and
        // stays at floor height 3.7.
        Globals.instance.moveRight = true;
        Game.Play("10");
        Assert.InRange(Game.PlayerAt.x, x + 0.4f, x + 0.7f);
        Assert.Equal(3.7f, Game.PlayerAt.y, 2);
    }

    // from the start left to the top of the ladder
    private static void WalkOntoTheLadder()
    {
        // PlayUntil stops once x is below 1.7 and fails the test if 300 frames pass without it.
        Game.PlayUntil(() => Game.PlayerAt.x < 1.7f, "LeftArrow");
    }

    [Fact]
    public void On_a_ladder_Up_climbs_Down_descends_and_otherwise_the_player_holds()
    {
        Game.Start();
        Game.Play("StartGame");
        WalkOntoTheLadder();
        Game.Play("10");
        float held = Game.PlayerAt.y;
        Game.Play("20");
        Assert.Equal(held, Game.PlayerAt.y, 2);

        // stepping off just below the floor's level puts the player on it
        Game.Play("4 DownArrow");
        // The DownArrow lines leave y between 3.5 and 3.65, below the floor's 3.7; one LeftArrow
        // step off the ladder sets y back to exactly 3.7.
        Assert.InRange(Game.PlayerAt.y, 3.5f, 3.65f);
        Game.Play("LeftArrow");
        Assert.Equal(3.7f, Game.PlayerAt.y);

        Game.PlayUntil(() => Game.PlayerAt.y < 1.75f, "DownArrow");
        Game.Play("20 UpArrow");
        Assert.True(Game.PlayerAt.y > 2.2f);
    }

    [Fact]
    public void Losing_a_life_drops_the_key_and_starts_the_first_room_again_until_no_life_is_left()
    {
        Game.Start();
        Globals globals = Globals.instance;
        Game.Play("StartGame");
        Game.PlayUntil(() => Globals.instance.currentKey == 1, "RightArrow");
        // Left of x 3 the player stands where the UpArrow lines below use the big door.
        Game.PlayUntil(() => Game.PlayerAt.x < 3, "LeftArrow");

        // the big door to the final room costs a life without all the batteries
        Game.Play("2 UpArrow");
        Assert.Equal("Robot_death", Game.Sound.clip.name);
        Assert.Equal("Room_1", Game.Scene);
        Assert.Equal(2, Globals.instance.lives);
        Assert.Equal(0, Globals.instance.currentKey);
        Assert.Equal(new Vector3(3.14f, 3.7f, 0), Game.PlayerAt);
        Assert.Equal("2", Game.Text("LiveText"));
        Assert.Equal(Color.black, Game.ImageColour("CurrentKeyImage"));
        // Key_1 is found again after the restart, so the dropped key is back in the room.
        Assert.NotNull(Game.Find("Key_1"));

        // The Text component is kept from the room so its text can still be read after the Menu
        // has loaded.
        UnityEngine.UI.Text lives = Game.Find("LiveText").GetComponent<UnityEngine.UI.Text>();
        Globals.instance.lives = 1;
        Game.Play("3 UpArrow");
        Assert.Equal("<DEAD>", lives.text);
        Assert.Equal("Menu", Game.Scene);

        // the menu's own Globals gives way to the one that lives on
        Assert.Same(globals, Globals.instance);
        // Single demands exactly one object with a Globals component, so the Menu load leaves no
        // second one behind.
        Assert.Single(Resources.FindObjectsOfTypeAll<GameObject>(), obj => obj.GetComponent<Globals>() != null);
        Assert.Equal("Music", Game.Sound.clip.name);
        Assert.True(Game.Sound.isPlaying);
    }

    [Fact]
    public void Up_at_a_big_door_takes_the_player_to_its_room_without_the_key()
    {
        Game.Start();
        Game.Play("StartGame");
        Game.PlayUntil(() => Game.PlayerAt.x > 4.7f, "RightArrow");
        Assert.Equal(1, Globals.instance.currentKey);

        Game.Play("UpArrow");
        Assert.Equal("Room_2", Game.Scene);
        Assert.Equal(new Vector3(3.14f, 3.7f, 0), Game.PlayerAt);
        Assert.Equal(0, Globals.instance.currentKey);
        // Unlike the final room's door without all batteries, this door costs no life: lives stay
        // 3.
        Assert.Equal(3, Globals.instance.lives);
    }

    [Fact]
    public void With_all_batteries_the_big_door_leads_to_the_final_screen_and_back_to_the_menu()
    {
        Game.Start();
        Game.Play("StartGame");
        // 125 is the total the HUD shows, so every battery is held and the big door opens Room_21
        // without a lost life.
        HoldBatteries(125);
        Game.Play("3 UpArrow");
        Assert.Equal("Room_21", Game.Scene);
        Assert.Equal(3, Globals.instance.lives);

        Transform mrBooty = Named("MrBooty").transform;
        Transform mrsBooty = Named("MrsBooty").transform;
        ParticleSystem kisses = Named("Kisses").GetComponent<ParticleSystem>();
        // After 25 frames the pair stand 4 apart, at -2 and 2, with no kisses. By the time the
        // particles play, each has moved 1 closer, to -1 and 1.
        Game.Play("25");
        Assert.Equal(-2, mrBooty.position.x, 1);
        Assert.Equal(2, mrsBooty.position.x, 1);
        Assert.False(kisses.isPlaying);
        Game.PlayUntil(() => kisses.isPlaying);
        Assert.Equal(-1, mrBooty.position.x, 1);
        Assert.Equal(1, mrsBooty.position.x, 1);

        Game.Play("LoadMenu");
        Assert.Equal("Menu", Game.Scene);
    }

    /// <summary>
    /// Each row's rect matches a view of aspect 1.92 centred on the screen. 1920 / 1080 = 1.778 is
    /// narrower, giving height 1.778 / 1.92 = 0.926 and y = (1 - 0.926) / 2 = 0.037. 2400 / 1000 =
    /// 2.4 is wider, giving width 1.92 / 2.4 = 0.8 and x = 0.1.
    /// </summary>
    [Theory]
    [InlineData(1920, 1080, 0, 0.037f, 1, 0.926f, 1159)]
    [InlineData(2400, 1000, 0.1f, 0, 0.8f, 1, 1079)]
    [InlineData(1024, 768, 0, 0.153f, 1, 0.694f, 781)]
    public void Camera_fits_the_view_to_the_screen_and_places_the_top_blocker(int width, int height, float x, float y, float w, float h, float blockerY)
    {
        Game.Start();
        // The screen size is set before StartGame so Room_1's camera works from it.
        Screen.width = width;
        Screen.height = height;
        Game.Play("StartGame", "");

        Rect rect = Named("Main Camera").GetComponent<Camera>().rect;
        Assert.Equal(x, rect.x, 3);
        Assert.Equal(y, rect.y, 3);
        Assert.Equal(w, rect.width, 3);
        Assert.Equal(h, rect.height, 3);
        Assert.Equal(blockerY, Named("TopBlocker").transform.position.y);
    }

    // waits at the top floor's end for the moving platform to come back, then steps on
    private static void BoardMovingPlatform()
    {
        Transform moving = Named("MovingPlatform").transform;
        Game.Play("35 RightArrow");
        // Waiting for x above 7.9 first means the wait for x below 6.2 catches a fresh return, not
        // a pass already under way.
        Game.PlayUntil(() => moving.position.x > 7.9f);
        Game.PlayUntil(() => moving.position.x < 6.2f);
        Game.Play("15 RightArrow", "");
    }

    [Fact]
    public void Platforms_take_the_room_colour_and_move_carrying_the_player_or_disappear_and_come_back()
    {
        Game.Start();
        Game.Play("StartGame", "");
        Transform disappearing = Named("DisappearingPlatform").transform;
        Assert.Equal(Color.cyan, Named("TopFloorLeft").GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.cyan, disappearing.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.red, Named("Background").GetComponent<SpriteRenderer>().color);

        BoardMovingPlatform();
        Transform moving = Named("MovingPlatform").transform;
        // The player's offset from the platform is taken once aboard. Keeping it to 2 decimals
        // over 20 frames, while the platform passes 6.8, shows the player is carried.
        float onPlatform = Game.PlayerAt.x - moving.position.x;
        Game.Play("20");
        Assert.True(moving.position.x > 6.8f);
        Assert.Equal(onPlatform, Game.PlayerAt.x - moving.position.x, 2);
        Assert.Equal(3.7f, Game.PlayerAt.y, 2);

        // The disappearing platform goes out past x -100 and must come back to exactly -6.75, each
        // within 200 frames.
        Game.PlayUntil(() => disappearing.position.x < -100, "", 200);
        Game.PlayUntil(() => disappearing.position.x == -6.75f, "", 200);
    }

    [Fact]
    public void A_long_fall_tips_the_player_over_and_costs_a_life_where_it_lands_as_does_falling_off_the_bottom()
    {
        Game.Start();
        Game.Play("StartGame");
        Transform player = Game.Find("Player").transform;
        Game.PlayUntil(() => player.position.y < 3.6f, "RightArrow");
        // The player tips over before lives drop, and the life goes where it lands, at y 1.7 on
        // the floor below.
        Game.PlayUntil(() => player.rotation.z != 0);
        Assert.Equal(3, Globals.instance.lives);
        Game.PlayUntil(() => Globals.instance.lives == 2);
        Assert.Equal(1.7f, player.position.y, 2);

        BoardMovingPlatform();
        // Looked up again after the lost life, since the room has started over.
        player = Game.Find("Player").transform;
        Game.PlayUntil(() => player.position.y < 3.6f, "RightArrow");
        // Off the platform there is no floor below: the life goes once y is down to -4 or lower,
        // within 100 frames.
        Game.PlayUntil(() => Globals.instance.lives == 1, "", 100);
        Assert.True(player.position.y <= -4);
    }

    // from the top floor down the ladder to the floor below
    private static void ClimbDown(int framesOnTheLadder = 0)
    {
        WalkOntoTheLadder();
        Game.Play(framesOnTheLadder + "");
        Game.PlayUntil(() => Game.PlayerAt.y < 1.75f, "DownArrow");
    }

    [Fact]
    public void Batteries_are_collected_for_good_counted_and_shown()
    {
        Game.Start();
        Game.Play("StartGame");
        ClimbDown();
        Game.PlayUntil(() => Game.Find("Booty_1") == null, "RightArrow");
        Assert.Equal(1, Globals.instance.bootyCount);
        Assert.True(Globals.instance.booty[1, 1].collected);
        Assert.Equal("Batteries: 1/125", Game.Text("BatteryText"));
        // One battery counted gives a bar of 1 / 125 = 0.008.
        Assert.Equal(0.008f, Game.Find("BatteryPercImage").transform.localScale.x, 4);

        // on past the others and off the floor's end, into the room again
        Game.PlayUntil(() => Globals.instance.lives == 2, "RightArrow");
        Game.Play("");
        // Booty_1 and Booty_3 stay gone after the restart and the count is 3, so batteries stay
        // collected.
        Assert.Null(Game.Find("Booty_1"));
        Assert.Null(Game.Find("Booty_3"));
        Assert.Equal("Batteries: 3/125", Game.Text("BatteryText"));
    }

    [Fact]
    public void Battery_now_and_then_leaves_a_bomb_whose_explosion_stays_half_a_second_and_costs_a_life()
    {
        Game.Start();
        Game.Play("StartGame");
        // Both objects exist from the start and are moved in when needed; x -12 is where each
        // waits out of play.
        Transform bomb = Game.Find("Bomb_0").transform;
        Transform explosion = Game.Find("Explosion_0").transform;

        // a battery collected at a time that rounds to an odd second leaves one
        ClimbDown(40);
        Game.PlayUntil(() => Game.Find("Booty_1") == null, "RightArrow");
        Assert.Equal("Tick", Game.Sound.clip.name);
        Assert.Equal(new Vector3(2.6f, 1.7f, 0), bomb.position);

        Game.Play("10 LeftArrow");
        // The player has walked away, so the explosion appears on the bomb's place, stays ten
        // frames on and returns to -12 with no life lost.
        Game.PlayUntil(() => explosion.position.x > -12, "", 100);
        Assert.Equal("Xplosion", Game.Sound.clip.name);
        Assert.Equal(new Vector3(2.6f, 1.7f, 0), explosion.position);
        Assert.Equal(-12, bomb.position.x);
        Game.Play("10");
        Assert.Equal(2.6f, explosion.position.x);
        Game.PlayUntil(() => explosion.position.x == -12, "", 100);
        Assert.Equal(3, Globals.instance.lives);

        // Waiting until Time.time reaches 4 times the second battery so it also leaves a bomb.
        // Standing by it costs a life, with the explosion at (3.6, 1.7).
        Game.PlayUntil(() => Time.time >= 4, "", 200);
        Game.PlayUntil(() => Game.Find("Booty_2") == null, "RightArrow");
        Assert.Equal("Tick", Game.Sound.clip.name);
        Game.PlayUntil(() => Globals.instance.lives == 2, "", 100);
        Assert.Equal(new Vector3(3.6f, 1.7f, 0), explosion.position);
        Assert.Equal("Robot_death", Game.Sound.clip.name);
    }

    [Fact]
    public void Keys_spin_and_are_taken_giving_back_the_key_held_before()
    {
        Game.Start();
        Game.Play("StartGame", "");
        GameObject key1 = Game.Find("Key_1");
        Quaternion turned = key1.transform.rotation;
        Game.Play("");
        // A frame later the rotation differs, so the key turns on its own.
        Assert.NotEqual(turned, key1.transform.rotation);

        Game.PlayUntil(() => !key1.activeSelf, "RightArrow");
        Assert.Equal(1, Globals.instance.currentKey);
        Assert.Equal("KeyCollect", Game.Sound.clip.name);
        Assert.Equal(Color.cyan, Game.ImageColour("CurrentKeyImage"));

        WalkOntoTheLadder();
        Game.PlayUntil(() => Globals.instance.currentKey == 2, "DownArrow");
        // Taking Key_2 brings Key_1 back, active at (4.2, 3.7), so only one key is held at a time.
        Assert.True(key1.activeSelf);
        Assert.Equal(new Vector3(4.2f, 3.7f, 0), key1.transform.position);
        Assert.Null(Game.Find("Key_2"));
        Assert.Equal(Color.red, Game.ImageColour("CurrentKeyImage"));
    }

    [Fact]
    public void Door_opens_for_good_with_its_key_which_is_used_up()
    {
        Game.Start();
        Game.Play("StartGame", "");
        GameObject door = Game.Find("Door_1");
        Assert.Equal(Color.cyan, door.GetComponent<SpriteRenderer>().color);

        Game.PlayUntil(() => Globals.instance.currentKey == 1, "RightArrow");
        Game.PlayUntil(() => !door.activeSelf, "LeftArrow");
        Assert.Equal("DoorOpen", Game.Sound.clip.name);
        Assert.Equal(0, Globals.instance.currentKey);
        Assert.Equal(Color.black, Game.ImageColour("CurrentKeyImage"));

        // through the door into the baddy, and the room starts again with the door open and its key gone
        Game.PlayUntil(() => Globals.instance.lives == 2, "LeftArrow");
        Game.Play("");
        // After the restart neither Door_1 nor Key_1 is found, so an opened door and its used key
        // stay gone.
        Assert.Null(Game.Find("Door_1"));
        Assert.Null(Game.Find("Key_1"));
    }

    [Fact]
    public void Door_stays_shut_to_another_key_and_blocks_the_way()
    {
        Game.Start();
        Game.Play("StartGame");
        WalkOntoTheLadder();
        Game.PlayUntil(() => Globals.instance.currentKey == 2, "DownArrow");
        Game.PlayUntil(() => Game.PlayerAt.y > 3.65f, "UpArrow");
        Game.PlayUntil(() => Game.Sound.clip.name == "Access_denied", "LeftArrow");
        // Twenty more LeftArrow frames after Access_denied leave the door active, key 2 kept, and
        // x held between 0.14 and 0.16.
        Game.Play("20 LeftArrow");

        Assert.True(Game.Find("Door_1").activeSelf);
        Assert.Equal(2, Globals.instance.currentKey);
        Assert.InRange(Game.PlayerAt.x, 0.14f, 0.16f);
    }

    [Fact]
    public void Baddy_walks_from_its_start_turning_at_a_closed_door_and_at_a_blocker()
    {
        Game.Start();
        Game.Play("StartGame");
        Transform baddy = Game.Find("Baddy_1").transform;
        Assert.Equal(new Vector3(-2, 3.6f, 0), baddy.position);
        Assert.Equal(Color.cyan, baddy.GetComponent<SpriteRenderer>().color);

        // A negative x scale marks the first turn, near x -1; a positive one marks the turn back,
        // near -5.
        Game.PlayUntil(() => baddy.localScale.x < 0, "", 100);
        Assert.InRange(baddy.position.x, -1, -0.8f);
        Game.PlayUntil(() => baddy.localScale.x > 0, "", 200);
        Assert.InRange(baddy.position.x, -5.2f, -5);
    }

    [Fact]
    public void Drone_now_and_then_flies_across_the_room_and_costs_a_life_when_it_touches()
    {
        Game.Start();
        Game.Play("StartGame", "");
        Transform drone = Game.Find("Baddy_0").transform;

        // the roll of the next frame sends it out, from a side and at a height the time decides
        int seed = 0;
        do
        {
            // Seeds from 1 up are tried until the first draw of Range(0, 7500) is 50. The search
            // used that draw up, so the seed is set again and the next frame starts from it.
            UnityEngine.Random.InitState(++seed);
        }
        while (UnityEngine.Random.Range(0, 7500) != 50);
        UnityEngine.Random.InitState(seed);
        Game.Play("");
        Assert.True(Drone.isActive);
        Assert.Equal(2.13f, drone.position.y);
        Game.Play("10");
        Assert.InRange(drone.position.x, 7.5f, 8.2f);
        Game.PlayUntil(() => !Drone.isActive, "", 300);
        Assert.Equal(-12, drone.position.x);
        // At this time the drone flies at y 2.13, costs no life, and waits at -12 once inactive.
        Assert.Equal(3, Globals.instance.lives);

        Game.PlayUntil(() => Time.time >= 6.5f, "", 100);
        UnityEngine.Random.InitState(seed);
        Game.Play("");
        // At Time.time 6.5 the same seed sends the drone at y 4.2, and it costs a life with its x
        // between 3 and 4.
        Assert.Equal(4.2f, drone.position.y);
        Game.PlayUntil(() => Globals.instance.lives == 2, "", 100);
        Assert.InRange(drone.position.x, 3, 4);
    }
}
