/*
 * Drives the menu through the host's commands against the fresh in-memory board and empty
 * preferences from the GameTest constructor, then checks the tip text, saved preferences, scene
 * names, list cells and printed ad output. A "wait" advances game time, so a scene change asked
 * for by LoadScene appears only after a wait.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu: login, navigation, loading screen, leaderboard and ads.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void New_name_is_saved_and_the_game_loads_a_second_later()
    {
        // With no saved name the tip is only the plain prompt.
        Assert.Equal("Please enter your nickname.", Text("tips"));
        Run("type NameInput/Text Alice", "click Single");
        // The name is saved on the click, before any scene change.
        Assert.Equal("Congratulations! Alice is your user name", Text("tips"));
        Assert.Equal("Alice", PlayerPrefs.GetString("userName"));
        // 0.8 s after the click the menu is still loaded, and by 1.2 s the arena is, so the load
        // falls between the two.
        Run("wait 0.8");
        Assert.Equal("SampleScene_1", Engine.sceneName);
        Run("wait 0.4");
        Assert.Equal("Avoid the barrage", Engine.sceneName);
    }

    [Fact]
    public void Unreachable_board_shows_the_error_and_hides_the_loading_panel()
    {
        // Stopping a listener on a free port leaves an address that refuses connections; sending
        // every request through it as a proxy makes the board unreachable.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        HttpClient.DefaultProxy = new WebProxy("http://" + closed.LocalEndpoint);
        closed.Stop();
        Run("type NameInput/Text Alice", "click Single");
        Assert.StartsWith("Network error! ", Text("tips"));
        Assert.False(Shown("Loading/LoadingPanel 1"));
    }

    [Fact]
    public void Names_outside_2_to_16_characters_are_ignored()
    {
        // "A" has 1 character and the second name has 17, so both fall outside 2 to 16: nothing is
        // saved and the menu stays after 1.2 s.
        Run("type NameInput/Text A", "click Single", "type NameInput/Text ABCDEFGHIJKLMNOPQ", "click Single", "wait 1.2");
        Assert.Equal("Please enter your nickname.", Text("tips"));
        Assert.False(PlayerPrefs.HasKey("userName"));
        Assert.Equal("SampleScene_1", Engine.sceneName);
    }

    /// <summary>
    /// With one entry the board's JSON gives "entry" as a single object, and with several as an
    /// array, so both shapes are run through the taken-name check.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Taken_name_is_refused_unless_it_was_saved_here(bool several)
    {
        Submit(("Bob", 3));
        if (several)
        {
            Submit(("Carol", 5));
        }
        Run("type NameInput/Text Bob", "click Single", "wait 1.2");
        Assert.Equal("The user name Bob already exists! ", Text("tips"));
        Assert.Equal("SampleScene_1", Engine.sceneName);

        // Once the same name is saved here, clicking again without retyping is accepted.
        PlayerPrefs.SetString("userName", "Bob");
        Run("click Single");
        Assert.Equal("Enjoy now!", Text("tips"));
        Run("wait 1.2");
        Assert.Equal("Avoid the barrage", Engine.sceneName);
    }

    [Fact]
    public void Tip_names_the_last_login()
    {
        PlayerPrefs.SetString("userName", "Alice");
        Run("click Refresh", "wait 0.1");
        // The last login name is appended straight after the prompt, with no separator.
        Assert.Equal("Please enter your nickname.Last login user name:Alice", Text("tips"));
    }

    [Fact]
    public void Team_button_opens_the_team_scene()
    {
        Run("click Team");
        Assert.Equal("Avoid the barrage team", Engine.sceneName);
        Assert.True(Shown("Player"));
    }

    [Fact]
    public void Loading_screen_recolours_its_text_hides_its_panel_and_loads_the_game()
    {
        // Timings count from the Switch click: the Loading scene is up by 0.6 s, its text colour
        // changes by 1.2 s, and the panel is still shown at 2.8 s but gone by 3.2 s.
        Run("click Switch", "wait 0.6");
        Assert.Equal("Loading", Engine.sceneName);
        Assert.Equal("Loading...", Text("LoadingPanel/Text"));
        // The type is written in full because the base class's Text method hides the type name
        // here.
        Color first = GameObject.Find("LoadingPanel/Text").GetComponent<UnityEngine.UI.Text>().color;
        Run("wait 0.6");
        Assert.NotEqual(first, GameObject.Find("LoadingPanel/Text").GetComponent<UnityEngine.UI.Text>().color);
        Run("wait 1.6");
        Assert.True(Shown("LoadingPanel"));
        Run("wait 0.4");
        Assert.False(Shown("LoadingPanel"));
        Run("click LoadGame");
        Assert.Equal("Avoid the barrage", Engine.sceneName);
    }

    [Fact]
    public void Menu_submits_the_saved_score_and_lists_the_board_best_first()
    {
        // Submit clicks Refresh, so the menu sends Alice's saved 40 alongside the two scores added
        // directly, and the cells come back ordered 50, 40, 10.
        PlayerPrefs.SetString("userName", "Alice");
        PlayerPrefs.SetInt("toalScore", 40);
        Submit(("Bob", 50), ("Carol", 10));
        Assert.Equal(new[] { "Name: Bob, Score: 50", "Name: Alice, Score: 40", "Name: Carol, Score: 10" }, Cells());
        // After DestoryCell and the following frame the list still holds exactly three cells.
        Run("click DestoryCell", "wait 0.1");
        Assert.Equal(3, Cells().Length);
    }

    [Fact]
    public void A_board_of_one_entry_lists_one_cell()
    {
        Submit(("Bob", 7));
        Assert.Equal(new[] { "Name: Bob, Score: 7" }, Cells());
    }

    [Fact]
    public void Interstitials_show_once_loaded_and_the_first_opens_the_store_on_close()
    {
        // Closing the first interstitial prints an opening line; the second prints only the close
        // event.
        Assert.Contains("Opening https://play.google.com/store/apps/dev", Output("click Interstitial"));
        string second = Output("click Interstitial1");
        Assert.Contains("HandleAdClosed event received", second);
        Assert.DoesNotContain("Opening", second);
    }

    [Fact]
    public void Banners_ask_for_non_personalized_ads_without_consent()
    {
        // With no Consent key the bottom banner is requested with npa=1; after Consent is set to 1
        // both banners are requested with empty extras.
        Assert.Contains("YOUR_BANNER_AD_UNIT_ID requested with {npa=1}", Output("click Refresh", "wait 0.1"));
        PlayerPrefs.SetInt("Consent", 1);
        string consented = Output("click Refresh", "wait 0.1");
        Assert.Contains("YOUR_BANNER_AD_UNIT_ID requested with {}", consented);
        Assert.Contains("YOUR_TOP_BANNER_AD_UNIT_ID requested with {}", consented);
    }
}
