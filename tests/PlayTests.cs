/*
 * Plays the arena through the host's commands: "wait" advances time, "axis" sets an input axis,
 * "click" presses a button and "hit" delivers a contact from the named object. Tests read the HUD
 * text, positions, the "Enemy" and "Bullet" tags, saved preferences and the game's static
 * instances. The base class's Play starts each round and GameOver ends it with five bullet hits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena: HUD, movement, turrets, hits, pickups, game over, skills, replay, the rewarded ad and effects.
/// </summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// The cosine of the angle between two vectors; above 0.999 means within about 2.6 degrees of
    /// the same direction.
    /// </summary>
    static float Cos(Vector3 a, Vector3 b)
    {
        return (a.x * b.x + a.y * b.y + a.z * b.z) / System.MathF.Sqrt((a.x * a.x + a.y * a.y + a.z * a.z) * (b.x * b.x + b.y * b.y + b.z * b.z));
    }

    [Fact]
    public void Hud_shows_score_timer_coins_and_name()
    {
        PlayerPrefs.SetInt("COIN", 3);
        Play();
        Run("wait 3.5");
        // After 3.5 s the score shows 6 while the timer shows whole seconds, 00:00:03.
        Assert.Equal("6", Text("Score/Text"));
        Assert.Equal("00:00:03", Text("Time/Text"));
        // The coin count shown is the saved COIN value.
        Assert.Equal("3", Text("Coin/Text"));
        Assert.Equal("Alice", Text("Player/Canvas/Text"));
    }

    [Fact]
    public void Joystick_moves_the_player_against_its_axes()
    {
        Play();
        // Holding Horizontal at 1 for one second leaves the player about 5 units along negative x,
        // with z untouched at 0.
        Run("axis Horizontal 1", "wait 1", "axis Horizontal 0");
        Vector3 position = GameObject.Find("Player").transform.position;
        Assert.InRange(position.x, -5.2f, -4.8f);
        Assert.Equal(0, position.z);
    }

    [Fact]
    public void Turrets_spawn_aim_fire_and_go_nine_seconds_after_their_first_shot()
    {
        Play();
        // By 7.2 s exactly one turret exists; by 10.3 s it has fired exactly one bullet.
        Run("wait 7.2");
        GameObject turret = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Run("wait 3.1");
        GameObject bullet = Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        // The turret's facing is its rotation applied to the forward axis (0, 0, 1); it must point
        // at the player and along the bullet's path from FirePoint.
        Vector3 facing = turret.transform.rotation * new Vector3(0, 0, 1);
        Assert.True(Cos(facing, GameObject.Find("Player").transform.position - turret.transform.position) > 0.999f);
        Assert.True(Cos(facing, bullet.transform.position - turret.transform.Find("FirePoint").position) > 0.999f);
        // At 18.8 s the turret is still there and has fired more than once; by 19.8 s it is gone.
        Run("wait 8.5");
        Assert.Contains(turret, GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.True(GameObject.FindGameObjectsWithTag("Bullet").Length > 1);
        Run("wait 1");
        Assert.DoesNotContain(turret, GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void Bullets_cost_health_and_pickups_heal_up_to_100_and_score()
    {
        Play();
        Run("wait 5.1");
        // By 5.1 s a pickup has spawned on its own.
        Assert.Contains(Engine.Objects, g => g.name.StartsWith("bujipin"));
        // Extra copies at the origin give "hit" two pickups with known names.
        GameObject.Instantiate(Resources.Load<GameObject>("bujipin0"), new Vector3(), Quaternion.identity);
        GameObject.Instantiate(Resources.Load<GameObject>("bujipin1"), new Vector3(), Quaternion.identity);
        int score = int.Parse(Text("Score/Text"));
        // Both pickups at full health keep life at 100/100 and together add 5 to the score.
        Run("hit bujipin0(Clone)", "hit bujipin1(Clone)");
        Assert.Equal("100/100", Text("Life"));
        Assert.Equal(score + 5, int.Parse(Text("Score/Text")));
        // Two bullet hits take 40, 20 each, and one bujipin0 then heals 60 back to 80.
        Run("wait 5.3", "hit Bullet(Clone)", "hit Bullet(Clone)");
        Assert.Equal("60/100", Text("Life"));
        Run("hit bujipin0(Clone)", "wait 0.1");
        Assert.Equal("80/100", Text("Life"));
        // The life bar slider follows the life value after the frame.
        Assert.Equal(80, GameObject.Find("lifeBar").GetComponent<UnityEngine.UI.Slider>().value);
    }

    [Fact]
    public void Game_over_pauses_saves_and_its_no_returns_to_the_menu()
    {
        PlayerPrefs.SetInt("COIN", 2);
        Play();
        // Five hits at 20 each take all 100 health.
        GameOver();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("GameOverUI(Clone)/no"));
        Assert.Equal(int.Parse(Text("Score/Text")), PlayerPrefs.GetInt("toalScore"));
        // GameOver waits 10.5 s before the hits, and the saved time is the whole 10 seconds.
        Assert.Equal(10, PlayerPrefs.GetInt("totalTime"));
        Assert.Equal("Alice", PlayerPrefs.GetString("userName"));
        // Game over leaves the saved coins as they were.
        Assert.Equal(2, PlayerPrefs.GetInt("COIN"));
        Run("click GameOverUI(Clone)/no", "wait 0.1");
        Assert.Equal("SampleScene_1", Engine.sceneName);
        // Back in the menu the saved score is submitted, so the board lists only Alice with it.
        Assert.Equal(new[] { "Name: Alice, Score: " + PlayerPrefs.GetInt("toalScore") }, Cells());

        // A second round must still load after the game over left time paused.
        Play();
    }

    [Fact]
    public void Shield_spends_a_coin_runs_its_cooldown_and_hits_cost_nothing_until_closed()
    {
        PlayerPrefs.SetInt("COIN", 1);
        Play();
        // The 10.5 s wait makes sure a bullet exists to hit.
        Run("wait 10.5", "click Skill1");
        Assert.Equal(0, PlayerPrefs.GetInt("COIN"));
        Assert.True(Shown("DefendUI"));
        Assert.True(Shown("Skill1/Mask"));
        Assert.NotEqual("", Text("Skill1/CD"));
        // While the shield is up a hit costs nothing, and within 3.1 s the cooldown label is gone.
        Run("hit Bullet(Clone)", "wait 3.1");
        Assert.Equal("100/100", Text("Life"));
        Assert.False(Shown("Skill1/CD"));
        // Closing the shield panel ends the protection, so the next hit takes 100 to 80.
        Run("click DefendUI/Close", "hit Bullet(Clone)", "wait 0.1");
        Assert.Equal("80/100", Text("Life"));
    }

    [Fact]
    public void Slow_down_spends_a_coin_and_sets_bullet_speed_100_for_3_seconds()
    {
        PlayerPrefs.SetInt("COIN", 1);
        Play();
        Run("wait 10.5", "click Skill2", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("COIN"));
        // The skill sets the shared bullet speed to 100 and raises isJianSu, which drops again 3 s
        // later.
        Assert.Equal(100, BulletCtrl.instance.speed);
        Assert.True(GameManager.instance.isJianSu);
        Run("wait 3");
        Assert.False(GameManager.instance.isJianSu);
    }

    [Theory]
    [InlineData("Skill1")]
    [InlineData("Skill2")]
    public void Skills_with_no_coin_say_lack_of_money_and_spend_nothing(string skill)
    {
        Play();
        Run("click " + skill);
        // With no coin either skill shows the message, keeps COIN at 0 and shows no cooldown mask.
        Assert.Equal("Lack of money!", Text("DefendUI/Defend"));
        Assert.Equal(0, PlayerPrefs.GetInt("COIN"));
        Assert.False(Shown(skill + "/Mask"));
    }

    [Fact]
    public void Replay_after_game_over_clears_enemies_and_bullets_and_restarts()
    {
        Play();
        GameOver();
        // Replay clears every enemy and bullet at once, before any wait; after 1.1 s the arena is
        // reloaded with time running and full life.
        Run("click Replay");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Bullet")));
        Run("wait 1.1");
        Assert.Equal("Avoid the barrage", Engine.sceneName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("100/100", Text("Life"));
    }

    [Fact]
    public void Rewarded_ad_adds_a_saved_coin()
    {
        Play();
        // The reward both saves the coin and updates the HUD.
        Run("click Reward", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("COIN"));
        Assert.Equal("1", Text("Coin/Text"));
        Assert.Equal("Congratulations,get the money!", Text("DefendUI/Defend"));
    }

    [Fact]
    public void Planes_recolour_while_music_is_on_and_the_label_faces_the_camera()
    {
        Play();
        Run("wait 1.1");
        Assert.NotEqual(Color.white, GameObject.Find("PlaneCtrl/Plane").GetComponent<MeshRenderer>().material.color);
        // The name label turns to match the camera's rotation.
        Assert.Equal(GameObject.Find("Main Camera").transform.rotation, GameObject.Find("Player/Canvas/Text").transform.rotation);
        // With music off and the colour reset to white, the plane stays white, so the recolouring
        // depends on openMusic.
        GameManager.instance.GetComponent<ButtonClick>().openMusic = false;
        GameObject.Find("PlaneCtrl/Plane").GetComponent<MeshRenderer>().material.color = Color.white;
        Run("wait 1.1");
        Assert.Equal(Color.white, GameObject.Find("PlaneCtrl/Plane").GetComponent<MeshRenderer>().material.color);
    }
}
